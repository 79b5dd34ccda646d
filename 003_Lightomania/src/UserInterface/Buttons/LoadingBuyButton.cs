/*
 * Buy button that can swap its price text for a spinner while a purchase is pending. The spinner
 * rotates only between `startLoading` and `stopLoading`, because the frame handler is attached and
 * detached there.
 */
using Lightomania.Bundles;
using Lightomania.Data;
using RallaTo.Display;

namespace Lightomania.UserInterface.Buttons
{
    internal class LoadingBuyButton : BuyButton
    {
        private Sprite _loading;

        public LoadingBuyButton(StuffData data)
            : base(data)
        {
            initLoading();
        }

        private void initLoading()
        {
            _loading = new Sprite(CommonBundle.loading_little);
            // Placed at half the button's height, on the control's centre x of 0.
            _loading.position = V(0, 0.5f * button.height);
            _loading.setAnchorAtCenter();
            _loading.visible = false;
            addChild(_loading);
        }

        private void onFrameEnter()
        {
            _loading.rotation += 0.1f;
        }

        public void startLoading()
        {
            priceLabel.visible = false;
            _loading.visible = true;

            // Calling `startLoading` twice adds the handler twice, which doubles the spin speed
            // until matching `stopLoading` calls.
            enterFrameEvent += onFrameEnter;
        }

        public void stopLoading()
        {
            priceLabel.visible = true;
            _loading.visible = false;

            enterFrameEvent -= onFrameEnter;
        }

        /// <summary>
        /// Loading state is read from the spinner's visibility, not from a separate flag.
        /// </summary>
        public bool isLoading { get { return _loading.visible; } }
    }
}
