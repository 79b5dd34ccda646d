/*
 * Builds a row from a nine-slice background, a left-aligned restore-purchases label and a loading
 * icon button. The background is sized from the measured text width, and the button is exposed so
 * callers can hook it up.
 */
using RallaTo.Display;
using RallaTo.Motion;
using RallaTo.Motion.Properties;
using RallaTo.UserInterface.Controls;
using Lightomania.Abstracts;
using Lightomania.Bundles;
using Lightomania.UserInterface.Buttons;
namespace Lightomania.UserInterface.Controls
{
	internal class RestorePurchasesPanel : AppControl
	{
		private LoadingIconButton _restoreButton;
		public RestorePurchasesPanel()
		{
			this.construct();
		}
		private void construct()
		{
			Slice9Panel slice9Panel = new Slice9Panel(CommonBundle.black_panel_bg);
			slice9Panel.parent = this;
			this._restoreButton = new LoadingIconButton(CommonBundle.button_back, CommonBundle.icon_restore_purchases);
			this._restoreButton.parent = this;
			TextLabel textLabel = new TextLabel(AppFont.FONT_35);
			textLabel.parent = this;
			textLabel.text = AppControl.messages.restorePurchases;
			textLabel.hAlignment = HAlign.LEFT;
			textLabel.vAlignment = VAlign.MIDDLE;
			// The width leaves room after the text: a 300 px label gives a 520 px panel, and the
			// button then starts at 24 + 300 + 20 = 344.
			slice9Panel.size = DisplayObject.V(textLabel.textWidth + 220f, (float)(CommonBundle.black_panel_bg.height * 2));
			textLabel.position = DisplayObject.V(24f, slice9Panel.size.Y * 0.5f - 3f);
			this._restoreButton.position = DisplayObject.V(textLabel.position.X + textLabel.textWidth + 20f, (slice9Panel.size.Y - this.restoreButton.height) * 0.5f);
		}
		public LoadingIconButton restoreButton
		{
			get
			{
				return this._restoreButton;
			}
		}
	}
}
