/*
 * Builds a dialog that asks whether to buy the full version and runs the given action when the
 * user confirms. The dialog's horizontal origin is its centre, so every child is placed at a
 * negative x of half its width. Confirming hides the dialog and then runs the action. The close
 * button only hides it.
 */
using System;
using RallaTo.Display;
using Lightomania.UserInterface.Controls;
using Microsoft.Xna.Framework;
using Lightomania.UserInterface.Buttons;
using Lightomania.Bundles;
using Lightomania.Location;
using RallaTo.UserInterface.Controls;

namespace Lightomania.UserInterface.Dialogs
{
    internal class BuyFullVersionDialog : AppDialogBase
    {
        private readonly Action _confirmAction;

        //--------------------------------------------------------------------------
        //
        //  CONSTRUCTOR
        //
        //--------------------------------------------------------------------------

        public BuyFullVersionDialog(Action confirmAction)
        {
            _confirmAction = confirmAction;
            construct();
        }

        //--------------------------------------

        private void construct()
        {
            TextField titleField = new TextField(AppFont.FONT_35);
            titleField.size = new Vector2(400, 300);
            // Centres the 400-wide title: x = -400 * 0.5 = -200.
            titleField.position = DisplayObject.V(-titleField.size.X * 0.5f, 30);
            titleField.text = messages.buyFullVersionQuestion;
            titleField.hAlignment = HAlign.CENTER;

            Action confirmClick = () =>
            {
                // Hide is called before the action, so anything the action opens is shown over a
                // dialog that is already closing.
                hide();
                _confirmAction.Invoke();
            };
            BuyFullVersionPanelPacket panelPacket = new BuyFullVersionPanelPacket("buy full version dialog", confirmClick);
            // The panel's y depends on the rendered title height, so the text has to be set before
            // this line.
            panelPacket.position = DisplayObject.V(0, titleField.position.Y + titleField.textHeight + 250);

            // Height follows content: with a 60-high title the panel sits at 30 + 60 + 250 = 340,
            // giving a height of 410.
            size = DisplayObject.V(550, panelPacket.y + 70);

            Slice9Panel bg = new Slice9Panel(CommonBundle.blue_panel_bg);
            bg.size = size;
            bg.position = DisplayObject.V(-bg.size.X / 2, 0);
            bg.parent = this;

            titleField.parent = this;
            panelPacket.parent = this;

            LightomaniaIconButton closeButton = new LightomaniaIconButton(this, CommonBundle.button_back, CommonBundle.icon_no);
            closeButton.clickAction = () =>
            {
                hide();
            };
            closeButton.scaleXY = LocConstants.UI_BUTTONS_SCALE;
            // Right-aligns the scaled button on the 550-wide panel (edge at 275) and shifts it 15
            // right and 15 up, so it overhangs the top-right corner.
            closeButton.position = DisplayObject.V(
                size.X/2 - CommonBundle.button_back.width*LocConstants.UI_BUTTONS_SCALE + 15,
                -15);
        }
    }
}
