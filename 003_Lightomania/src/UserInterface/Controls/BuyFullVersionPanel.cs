/*
 * Builds a horizontal strip with a centered message on a stretched background and, at its right
 * edge, a basket button with a looping shine animation behind it. The layout runs in two passes: a
 * provisional height is set first so the text can be centered vertically, and then the final width
 * is computed from the text field and button sizes. Pressing the button opens a capture dialog
 * whose confirm callback goes to the full version for the location passed to the constructor.
 */
using System;
using RallaTo.Display;
using RallaTo.Display.Utils;
using Lightomania.Abstracts;
using Lightomania.Bundles;
using RallaTo.UserInterface.Controls;
using Lightomania.Location;
using RallaTo.Motion;
using Lightomania.UserInterface.Buttons;

namespace Lightomania.UserInterface.Controls
{
    internal class BuyFullVersionPanel : AppControl
    {
        private readonly String _locationName;

        public BuyFullVersionPanel(String locationName)
        {
            _locationName = locationName;
            
            construct();
        }

        private void construct()
        {
            // The width is a placeholder here; only the height matters yet, because the text
            // position below is computed from size.Y.
            size = V(0, CommonBundle.black_panel_bg.height * 2);


            var panel = new Slice9Panel(CommonBundle.black_panel_bg);
            
            
            
            var fullButton = new LightomaniaIconButton(CommonBundle.button_back, CommonBundle.icon_basket)
                {
                    scaleXY = LocConstants.UI_BUTTONS_SCALE
                };
            var fullButtonBounds = fullButton.getLocalBounds();


            var f = new TextField(AppFont.FONT_35);
            f.hAlignment = HAlign.CENTER;
            f.size = new Microsoft.Xna.Framework.Vector2(270, 100);
            f.text = messages.buyFullVersion;
            f.position = V(30, (size.Y - f.textHeight) * 0.5 - 6);


            // The final width is the text width plus the button width plus margins. For example, a
            // 100-wide button gives 20 + 270 + 20 + 100 + 10 = 420.
            size = V(20 + f.size.X + 20 + fullButtonBounds.Width + 10, CommonBundle.black_panel_bg.height * 2);

            // The button is right-aligned 10 from the edge and centered vertically, so this has to
            // follow the width computation above.
            fullButton.position = V(size.X - fullButtonBounds.Width - 10, (size.Y - fullButtonBounds.Height) * 0.5);


            // The shine is centered on the button's middle, which is why it is created only after
            // the button has been positioned.
            var shineAnim = new MovieClip(CommonBundle.buy_button_shine_anim)
            {
                position = V(fullButton.x + fullButtonBounds.Width * 0.5f, fullButton.y + fullButtonBounds.Height * 0.5f)
            };
            AnimationUtil.play(shineAnim);


            fullButton.clickAction = onBuyButton;

            
            // The background is sized last, so it picks up the final width.
            panel.size = size;
            
            shineAnim.parent = this;
            panel.parent = this;
            fullButton.parent = this;
            f.parent = this;
        }

        private void onBuyButton()
        {
            // The navigation runs only from the dialog's callback, with the location name captured
            // at construction.
            Navigation.showCaptureDialog(delegate
                {
                    Navigation.gotoFullVersion(_locationName);
                }, null, Navigation.Transitions.QUICK);
        }
    }
}
