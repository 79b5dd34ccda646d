/*
 * Shows one notification at a time: a dark, translucent panel with centred text slides down from
 * above the current screen, stays for 2.5 seconds, slides back up and is detached. A new call
 * removes the tweens of any notification still on show and detaches it before building its own, so
 * only the newest one stays on screen.
 */
using RallaTo.Display;
using RallaTo.Engine.Resources;
using RallaTo.Motion;
using Lightomania.Bundles;
using Lightomania.Utils;
using Lightomania.Abstracts;
using Lightomania.UserInterface;
using Lightomania.UserInterface.LevelsPack;
using Microsoft.Xna.Framework;
using RallaTo.UserInterface;
using RallaTo.UserInterface.Controls;

namespace Lightomania.UserInterface
{
	public class NotificationController
	{
		private AppControl _notificationContainer;
		private int _xSize;
		private int _xPos;
		private SpriteResource _bgRes = CommonBundle.black_panel_bg;
		
		public NotificationController()
		{
		}
		
		/// <summary>
		/// Slides a dark panel with the message down from the top of the current screen, holds it
		/// and slides it back; a new message replaces the one on show.
		/// </summary>
		public void showNotification(string message)
		{
			if (_notificationContainer != null)
			{
				// Tweens are removed before detaching so the old sequence's onComplete cannot
				// later detach the replacement container.
				TweenUtil.removeSelfTweens(_notificationContainer);
				detachContainer();
			}
			// The panel is 80% of the app width and centred. For an app 1000 wide, _xSize = 800
			// and _xPos = 100.
			_xSize = (int)(AppContext.appSize.X * 0.8f);
			_xPos = (int)((AppContext.appSize.X - _xSize) * 0.5f);
			var container = _notificationContainer = new AppControl();
			var bg = new Slice9Panel(_bgRes) { parent = container, alpha = 0.8f };
			var label = new TextField(container, AppFont.FONT_35) { size = new Vector2(_xSize - 60, 200), position = new Vector2(30, 30), hAlignment = HAlign.CENTER, text = message };
			// The panel height follows the wrapped text: text height plus 60 gives 30 units of
			// padding above and below the label.
			bg.size = new Vector2(_xSize, label.textHeight + 60);
			container.position = new Vector2(_xPos, -bg.size.Y);
			UI.currentScreen.addChild(container);
			// Runs as a sequence: 300 ms down to y 20, an empty 2500 ms tween as the hold, then
			// 300 ms back to just above the screen before detaching.
			TweenUtil.tweenSelf(container, 300).add(DisplayObject.POSITION, new Vector2(_xPos, 20))
				.tween(2500)
				.tween(300).add(DisplayObject.POSITION, new Vector2(_xPos, -bg.size.Y)).onComplete(detachContainer);
		}

		private void detachContainer()
		{
			// Returns early when there is no notification, so the completion callback and a new
			// call can both use this without error.
			if (_notificationContainer == null)
			{
				return;
			}
			_notificationContainer.detachFromContainer();
			_notificationContainer = null;
		}
	}
}
