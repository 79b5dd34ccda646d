/*
 * Builds a yes/no dialog with an optional caption and message above an OK and a cancel button. A
 * running y cursor stacks each present text field under the previous one. The buttons go below the
 * last field, and the panel is finally sized to the bounds of the children. OK hides the dialog
 * and runs the confirm action. Cancel and the back key both run the optional cancel action and
 * hide.
 */
using System;
using System.Linq;
using RallaTo.Display;
using RallaTo.UserInterface.Controls;
using RallaTo.Display.Utils;
using Lightomania.UserInterface.Controls;
using Microsoft.Xna.Framework;
using Lightomania.UserInterface.Buttons;
using Lightomania.Bundles;
using Lightomania.Location;

namespace Lightomania.UserInterface.Dialogs
{
    internal class ConfirmationDialog : AppDialogBase
    {
        private readonly string _caption;
        private readonly string _message;
        private readonly Action _confirmAction;
        private readonly Action _cancelAction;

        //--------------------------------------------------------------------------
        //
        //  CONSTRUCTOR
        //
        //--------------------------------------------------------------------------

        public ConfirmationDialog(string caption, string message, Action confirmAction, Action cancelAction = null)
        {
            _caption = caption;
            _message = message;
            _confirmAction = confirmAction;
            _cancelAction = cancelAction;
            construct();
        }

        //--------------------------------------

        protected override void onBackButton()
        {
            // The back key counts as cancel, so the cancel action runs here before the base class
            // hides the dialog.
            if (_cancelAction != null)
                _cancelAction.Invoke();
            base.onBackButton();
        }

        //--------------------------------------

        private void construct()
        {
            Slice9Panel panel = new Slice9Panel(CommonBundle.blue_panel_bg);
            panel.position = DisplayObject.V(-275, 0);
            panel.parent = this;

            // Vertical layout cursor; each text field that is shown moves it below itself.
            float dy = 40;

            // Empty strings skip the field, so the cursor stays put and the next element moves up.
            if (_caption.Any())
            {
                var titleField = new TextField(AppFont.FONT_70) {
                    hAlignment = HAlign.CENTER,
                    vAlignment = VAlign.TOP,
                    color = FontColor.YELLOW,
                    shadowColor = FontColor.BLUE_SHADOW,
                    shadowOffset = DisplayObject.V(0, 4),
                    text = _caption,
                    size = new Vector2(500),
                    position = DisplayObject.V(-500 * 0.5f, dy - 16)
                };
                titleField.parent = this;
                // With a 70-high caption at y 24 (40 - 16), the cursor becomes 25 + 24 + 70 = 119.
                dy = 25 + titleField.position.Y + titleField.textHeight;
            }

            if (_message.Any())
            {
                var textField = new TextField(AppFont.FONT_35)
                {
                    size = new Vector2(400),
                    position = DisplayObject.V(-400 * 0.5f, dy - 10),
                    text = _message,
                    hAlignment = HAlign.CENTER,
                    vAlignment = VAlign.TOP,
                };
                textField.parent = this;
                dy = 25 + textField.position.Y + textField.textHeight;
            }

            LightomaniaIconButton okBtn = new LightomaniaIconButton(this, CommonBundle.button_back, CommonBundle.icon_ok);
            okBtn.clickAction = () =>
            {
                hide();
                // Called without a null check, so a confirm action must always be supplied.
                _confirmAction();
            };
            okBtn.scaleXY = LocConstants.UI_BUTTONS_SCALE;
            // OK's left edge is 110 left of centre, and cancel's right edge is 110 right of
            // centre, so the pair is symmetric.
            okBtn.position = DisplayObject.V(-110, dy - 5);

            LightomaniaIconButton cancelBtn = new LightomaniaIconButton(this, CommonBundle.button_back, CommonBundle.icon_no);
            cancelBtn.clickAction = () =>
            {
                hide();
                if (_cancelAction != null)
                    _cancelAction.Invoke();
            };
            cancelBtn.scaleXY = LocConstants.UI_BUTTONS_SCALE;
            cancelBtn.position = DisplayObject.V(-CommonBundle.button_back.width*LocConstants.UI_BUTTONS_SCALE + 110, dy - 5);

            // The height comes from the children's bounds, plus 40 - 5 of bottom margin, so it
            // grows with the caption and message.
            size = new Vector2(550, getChildrenBounds().sizeVector().Y + 40 - 5);
            panel.size = size;
        }
    }
}
