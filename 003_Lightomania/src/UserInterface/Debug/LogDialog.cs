/*
 * A full-screen debug dialog that lists the application log, one white left-aligned label per
 * line, in a vertical scroll placed at half the dialog width, with a close button at the top
 * right. While the dialog is shown, the stage fill is forced on, the current screen is disabled
 * and any game location is deactivated. onRemove undoes each of these.
 */
using Microsoft.Xna.Framework;
using RallaTo.Display;
using RallaTo.UserInterface;
using Lightomania.Abstracts;
using Lightomania.Location;
using Lightomania.UserInterface.Controls.Scroll;
using Lightomania.UserInterface.Dialogs;
using Lightomania.UserInterface.Buttons;
using Lightomania.Location.Elements;
using Lightomania.Utils;
using Lightomania.Data.Repository;
using System.Timers;
using Lightomania.Bundles;

namespace Lightomania.UserInterface.Debug
{
	class LogDialog : AppDialogBase
	{
		private bool _useStageFill;

		public LogDialog()
		    : base()
		{
			fullScreen = true;

			var px = (int)(0.5f * width);
			var list = new VerticalScroll(0, AppContext.appSizeRect, AppContext.appSizeRect);
			list.position = DisplayObject.V(px, 0);
			var tfColor = FontColor.WHITE;
			var tfFont = AppFont.FONT_20;
			// Splitting on '\n' gives one label per line, including an empty label after a
			// trailing newline.
			var lines = app.getLog().Split('\n');
			foreach (var line in lines)
			{
				var tf = new TextLabel(tfFont)
				{
					text = line,
					color = tfColor,
					hAlignment = HAlign.LEFT				
				};
				list.addItem(DisplayContainer.createFrom(tf));
			}
			list.parent = this;

			var closeButton = new LightomaniaIconButton(
				this,
				CommonBundle.button_back,
				CommonBundle.icon_no);
			closeButton.clickAction = ()=>
			{
				hide();
			};
			closeButton.scaleXY = LocConstants.UI_BUTTONS_SCALE;
			closeButton.position = DisplayObject.V(app.size.X-80, 0);
		}

		protected override void onAdd()
		{
			// The previous fill flag is saved before it is overwritten, so onRemove can restore it
			// rather than simply turning it off.
			_useStageFill = Stage.useFillColor;
			Stage.useFillColor = true;
			UI.currentScreen.enabled = false;

			GameLocation location = GameLocation.instance;
			if (location != null)
			{
				location.deactivate();
			}
		}

		protected override void onRemove()
		{
			Stage.useFillColor = _useStageFill;
			UI.currentScreen.enabled = true;

			GameLocation location = GameLocation.instance;
			if (location != null)
			{
				location.activate();
			}
		}
	}
}
