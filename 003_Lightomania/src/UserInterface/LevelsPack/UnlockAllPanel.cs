/*
 * Lays out a dark panel with a key button on the right and an "unlock all" label centred in the
 * space to its left. The panel is 450 wide and twice the background texture's height. Both
 * children are centred vertically in it.
 */
using RallaTo.Display;
using RallaTo.UserInterface.Controls;
using Lightomania.Bundles;
using Lightomania.UserInterface.Buttons;
using Lightomania.UserInterface.Controls;
using Lightomania.Location;
using Lightomania.Abstracts;
using Lightomania.UserInterface;
using Microsoft.Xna.Framework;

namespace Lightomania.UserInterface.LevelsPack
{
	class UnlockAllPanel : AppControl
	{
		public UnlockAllPanel()
		{
			construct();
		}

		private void construct()
		{
			Slice9Panel panelBg = new Slice9Panel(CommonBundle.black_panel_bg);
			panelBg.size = V(450, CommonBundle.black_panel_bg.height * 2);
			panelBg.parent = this;

			LightomaniaIconButton unlockAllButton = new LightomaniaIconButton(CommonBundle.button_back, CommonBundle.icon_key);
			unlockAllButton.parent = this;
			unlockAllButton.scaleXY = LocConstants.UI_BUTTONS_SCALE;
			Rectangle bounds = unlockAllButton.getLocalBounds();
			// Places the button 60 units from the right edge using its local bounds. With bounds
			// 100 wide, x = 450 - 100 - 60 = 290.
			unlockAllButton.position = V(panelBg.size.X - bounds.Width - 60, (panelBg.size.Y - bounds.Height) * 0.5);

			TextLabel unlockLabel = new TextLabel(AppFont.FONT_35);
			unlockLabel.parent = this; 
			unlockLabel.text = messages.unlockAll;
			// With the button at x 290, the centred label sits at (290 - 20) / 2 = 135. textHeight
			// is read after the text is set, so it reflects the message.
			unlockLabel.position = V((unlockAllButton.position.X - 20) * 0.5, (panelBg.size.Y - unlockLabel.textHeight) * 0.5f);
			unlockLabel.hAlignment = HAlign.CENTER;
		}
		
		
	}
}
