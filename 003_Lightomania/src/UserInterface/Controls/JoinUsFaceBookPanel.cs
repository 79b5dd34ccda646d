/*
 * Lays out a 450-wide blue panel with a Facebook button on its left and centered text. The panel
 * height is fitted to the measured text, and the whole control is centered horizontally on its
 * origin. An invisible button covers the whole panel, so a press anywhere takes the same path as
 * the Facebook button: it records an achievement and then opens a capture dialog leading to the
 * Facebook page.
 */
using RallaTo.Display;
using Lightomania.Abstracts;
using Lightomania.Bundles;
using Lightomania.Utils;

namespace Lightomania.UserInterface.Controls
{
    internal class JoinUsFaceBookPanel : AppControl
    {
        private SpriteButton _hiddenButton;

        public JoinUsFaceBookPanel()
        {
            construct();
        }

        private void construct()
        {
            // The height is a placeholder until the text has been measured.
            size = V(450, 0);

            var panel = new RallaTo.UserInterface.Controls.Slice9Panel(CommonBundle.blue_panel_bg);

            panel.size = size;

            var facebookButton = new SpriteButton(CommonBundle.button_facebook);

            var tf = new TextField(AppFont.FONT_30)
            {
                text = messages.joinUsForUpdates,
                hAlignment = HAlign.CENTER,
                size = V(size.X - 150,200),
                shadowColor = FontColor.BLUE_SHADOW,
                shadowOffset = V(0,4)
            };


            // The height is the text height plus 60; for example, 80-high text gives 140.
            panel.size = V(size.X, 60 + tf.textHeight);
            size = panel.size;
            
            panel.position = V(-size.X * 0.5f,0);

            // The button sits 20 from the panel's left edge and is centered vertically.
            facebookButton.position = V(-size.X * 0.5f + 20, (size.Y - facebookButton.height) * 0.5f);

            // The text is 300 wide, so x = 50 - 150 = -100. It therefore spans from -100 to 200
            // inside a panel that runs from -225 to 225.
            tf.position = V(50 - tf.size.X * 0.5f, 30);
            
            
            
            // An alpha of 0 hides the button but still lets it receive presses over the full panel
            // area; it is attached beneath the Facebook button and the text.
            _hiddenButton = new SpriteButton(CommonBundle.pixel) 
            {
                color = new Microsoft.Xna.Framework.Color(100,0,0),
                position = V(-size.X * 0.5f, 0),
                size = size,
                alpha = 0
            };

            _hiddenButton.pressEvent += onHiddenButtonPress;


            panel.parent = this;
            _hiddenButton.parent = this;
            facebookButton.parent = this;
            tf.parent = this;
            
            facebookButton.setClickHandler(onFaceBook);
        }

        

        private void onHiddenButtonPress(SpriteButton obj)
        {
            onFaceBook();
        }

        private void onFaceBook()
        {
            // The achievement is recorded before the dialog opens, whether or not the user goes
            // on.
            appData.achievements.touchFacebook();
            Navigation.showCaptureDialog(Navigation.gotoFaceBookPage, null, Navigation.Transitions.QUICK);
        }

        protected override void onEnabledChange()
        {
            base.onEnabledChange();
        }
    }
}
