using RallaTo.Display;
using RallaTo.Engine.Resources;
using RallaTo.Motion;
using Lightomania.Bundles;
using Lightomania.Utils;
using Lightomania.Abstracts;
using Lightomania.UserInterface;
using Lightomania.UserInterface.LevelsPack;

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
		/// Safe to call repeatedly: once detached, the container reference is cleared and later
		/// calls return early.
		/// </summary>
		private void detachContainer()
		{
			if (_notificationContainer == null)
			{
				return;
			}
			_notificationContainer.detachFromContainer();
			_notificationContainer = null;
		}
	}
}
