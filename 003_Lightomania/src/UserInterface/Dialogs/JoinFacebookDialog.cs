/*
 * Asks the player to join Facebook, sizing the dialog around a centred message and two equal-width
 * buttons stacked below it. Join logs an analytics event, hides the dialog and runs the required
 * confirm action; later or the back button runs the optional cancel action instead.
 */
using System;
using RallaTo.Display;
using RallaTo.UserInterface.Controls;
using Lightomania.Bundles;
using Lightomania.UserInterface.Buttons;
using Lightomania.UserInterface.Controls;
using RallaTo.Common.Utils;

namespace Lightomania.UserInterface.Dialogs {
	class JoinFacebookDialog : AppDialogBase {
		public JoinFacebookDialog (Action confirmAction, Action cancelAction = null) {
			_confirmAction = confirmAction;
			_cancelAction = cancelAction;

			construct ();
		}

		protected override void onBackButton () {
			EventUtil.dispatch (_cancelAction);
			base.onBackButton ();
		}

		private void construct () {
			TextField textField = new TextField(AppFont.FONT_35);
			textField.size = new Microsoft.Xna.Framework.Vector2 (370, 200);
			textField.position = V (-textField.size.X * 0.5f, 30);
			textField.text = messages.joinFacebookMsg;

			textField.hAlignment = HAlign.CENTER;
			textField.vAlignment = VAlign.TOP;

			textField.shadowColor = FontColor.BLUE_SHADOW;
			textField.shadowOffset = V (2, 2);

			// Provisional height; only its use of the text height matters until the buttons are
			// placed.
			size = V (450, textField.position.Y + textField.textHeight + 120);

			McWoolTextBtn joinBtn = new McWoolTextBtn ();
			joinBtn.clickAction = delegate(ButtonBase button) {
				app.analytics.logEvent("Join Facebook", "join");

				hide();
				_confirmAction.Invoke();
			};

			McWoolTextBtn later = new McWoolTextBtn ();
			later.clickAction = delegate(ButtonBase button) {
				app.analytics.logEvent("Join Facebook", "later");

				hide();
				if (_cancelAction != null) _cancelAction.Invoke();
			};

			later.text = messages.later;

			joinBtn.text = messages.join;

			// Each button grows to fit its label plus 35 but never drops below its default width.
			joinBtn.size = V (Math.Max (joinBtn.textField.textWidth + 35, joinBtn.width), joinBtn.height);
			later.size = V (Math.Max (later.textField.textWidth + 35, later.width), joinBtn.height);

			float newWidth = Math.Max (later.width, joinBtn.width);
			// Both buttons take the wider width, e.g. 200 and 260 both become 260, so newWidth
			// below is 290.
			later.width = joinBtn.width = newWidth;

			newWidth = Math.Max (later.width + 30, joinBtn.width + 30);

			// The width chosen here keeps the earlier 450 minimum; only the height is replaced
			// below.
			size = V (Math.Max (newWidth, size.X), size.Y);

			later.position = V (-later.width * 0.5f, textField.y +  textField.textHeight + 20);
			// Later sits 20 below the text and join 20 below later; the final height adds a 30
			// margin under join.
			joinBtn.position = V (-joinBtn.width * 0.5f, later.y + later.height + 20);

			size = V (size.X, joinBtn.y + joinBtn.height + 30);

			Slice9Panel bg = new Slice9Panel (CommonBundle.blue_panel_bg);
			
			bg.size = size;
			bg.position = V (-size.X * 0.5f, 0);

			bg.parent = this;
			textField.parent = this;
			later.parent = this;
			joinBtn.parent = this;
		}

		private readonly Action _confirmAction;
		private readonly Action _cancelAction;
	}
}
