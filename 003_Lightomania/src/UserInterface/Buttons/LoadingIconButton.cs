/*
 * Icon button that can replace its icon with a spinner while something loads. The rotation handler
 * is attached once in the constructor, so the spinner rotates every frame whether or not it is
 * visible.
 */
using Lightomania.Bundles;
using RallaTo.Display;
using RallaTo.Display.Utils;
using RallaTo.Engine.Resources;

namespace Lightomania.UserInterface.Buttons
{
    public class LoadingIconButton : LightomaniaIconButton
    {
        private Sprite _loading;



        public LoadingIconButton(SpriteResource buttonRes, SpriteResource iconRes)
            : base(buttonRes, iconRes)
        {
            initLoading();

            enterFrameEvent += onFrameEnter;
        }



        private void initLoading()
        {
            _loading = new Sprite(CommonBundle.loading_little);
            // Offsets the spinner by half the size difference, minus the icon's bounds origin, so
            // that it lands where the icon is.
            _loading.position = 0.5f * (size - icon.size) - GeomUtil.posVector(icon.internalBounds);
            _loading.setAnchorAtCenter();
            _loading.visible = false;
            addChild(_loading);
        }

        private void onFrameEnter()
        {
            _loading.rotation += 0.1f;
        }

        /// <summary>
        /// Only swaps visibility; the rotation is already running.
        /// </summary>
        public void startLoading()
        {
            icon.visible = false;
            _loading.visible = true;
        }

        public void stopLoading()
        {
            icon.visible = true;
            _loading.visible = false;
        }

        public bool isLoading { get { return _loading.visible; } }
    }
}
