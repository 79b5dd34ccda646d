/*
 * Shows a full-version offer: a centred 520-wide question, bottom-aligned at y = -50, above a buy
 * panel placed at y = 200. The panel receives its own source string and null as its second
 * argument.
 */
using RallaTo.Display;
using Lightomania.Abstracts;
using Lightomania.UserInterface.Controls;
namespace Lightomania.UserInterface.LevelsPack
{
	internal class FullVersionAdd : AppControl
	{
		public FullVersionAdd ()
		{
			this.construct ();
		}

		private void construct ()
		{
			TextField textField = new TextField (AppFont.FONT_35);
			textField.text = AppControl.messages.buyFullVersionQuestion;
			textField.size = new Microsoft.Xna.Framework.Vector2 (520f, 0f);
			textField.position = DisplayObject.V ((0f - textField.size.X) * 0.5f, -50f);
			textField.hAlignment = HAlign.CENTER;
			textField.vAlignment = VAlign.BOTTOM;
			BuyFullVersionPanelPacket buyFullVersionPanelPacket = new BuyFullVersionPanelPacket ("tutorial level select screen", null);
			buyFullVersionPanelPacket.position = DisplayObject.V (0f, 200f);
			textField.parent = this;
			buyFullVersionPanelPacket.parent = this;
		}
	}
}
