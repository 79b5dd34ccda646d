/*
 * Announces a newly unlocked pack, showing a message above the pack's icon on a tilted paper card,
 * with an OK button below. Layout runs top to bottom through the running y value, and the panel
 * height comes from the button's bottom edge. Both OK and the back button close the dialog and
 * then run the success action passed in.
 */
using RallaTo.Display;
using RallaTo.UserInterface.Controls;
using Lightomania.Bundles;
using Lightomania.Data;
using Lightomania.Location;
using Lightomania.UserInterface.Buttons;
using System;
namespace Lightomania.UserInterface.Dialogs
{
	internal class NextPackUnlockedDialog : AppDialogBase
	{
		private Action _successAction;

		public NextPackUnlockedDialog (Action successAction)
		{
			this._successAction = successAction;
			this.construct ();
		}

		private void construct ()
		{
			float y = 40f;
			PackData justUnlockedPack = AppDialogBase.appData.justUnlockedPack;
			DisplayContainer iconContainer = new DisplayContainer ();
			TextField textField = new TextField (AppFont.FONT_45);
			textField.size = new Microsoft.Xna.Framework.Vector2 (370f, 200f);
			textField.position = DisplayObject.V ((0f - textField.size.X) * 0.5f, y);
			textField.text = AppDialogBase.messages.nextPackUnlockedDialogMsg;
			textField.hAlignment = HAlign.CENTER;
			textField.vAlignment = VAlign.TOP;
			textField.shadowColor = FontColor.BLUE_SHADOW;
			textField.shadowOffset = DisplayObject.V (4f, 4f);
			textField.color = FontColor.YELLOW;
			// A black copy of the paper card at 20% alpha, offset by 10, serves as its drop
			// shadow; it is added to the container before the paper and pack icons.
			Sprite shadowSprite = new Sprite (PackIconsBundle.paper_pack);
			shadowSprite.color = new Microsoft.Xna.Framework.Color (0, 0, 0, 255);
			shadowSprite.alpha = 0.2f;
			shadowSprite.position = DisplayObject.V (10f, 10f);
			shadowSprite.parent = iconContainer;
			Sprite paperSprite = new Sprite (PackIconsBundle.paper_pack);
			paperSprite.parent = iconContainer;
			Sprite packSprite = new Sprite (justUnlockedPack.paperIcon);
			packSprite.parent = iconContainer;
			// y moves to the icon's centre, e.g. text height 90 and paper height 160 give 40 + 90
			// + 30 + 80 = 240.
			y += textField.textHeight + 30f + paperSprite.height * 0.5f;
			iconContainer.position = DisplayObject.V (0f, y);
			// Tilt in radians.
			iconContainer.rotation = 0.2f;
			y += iconContainer.height * 0.5f + 10f;
			LightomaniaIconButton okButton = new LightomaniaIconButton (this, CommonBundle.button_back, CommonBundle.icon_ok);
			okButton.clickAction = delegate
			{
				this.hide ();
				this._successAction ();
			};
			okButton.scaleXY = LocConstants.UI_BUTTONS_SCALE;
			okButton.position = DisplayObject.V ((0f - okButton.width) * LocConstants.UI_BUTTONS_SCALE * 0.5f, y + 20f);
			this.size = DisplayObject.V (450f, okButton.y + okButton.height + 20f);
			Slice9Panel bg = new Slice9Panel (CommonBundle.blue_panel_bg);
			bg.size = this.size;
			bg.position = DisplayObject.V ((0f - this.size.X) * 0.5f, 0f);
			bg.parent = this;
			textField.parent = this;
			iconContainer.parent = this;
			okButton.parent = this;
		}

		protected override void onBackButton ()
		{
			base.onBackButton ();
			this._successAction ();
		}
	}
}
