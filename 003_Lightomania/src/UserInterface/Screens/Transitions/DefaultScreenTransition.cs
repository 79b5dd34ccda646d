/*
 * Covers the stage with a black overlay and a centred loading label, swaps screens while the stage
 * is covered, then uncovers the new screen. play fades the overlay in. When that tween ends,
 * onTransitionMiddle removes the current screen and waits for the next screen's bundles. The load
 * callback shows the new screen, keeps it disabled, and fades the overlay and the label out. The
 * new screen is enabled again, and the overlay detached, only when the overlay's fade-out
 * completes.
 */
using RallaTo.Display;
using RallaTo.Engine.Resources;
using RallaTo.Motion;
using RallaTo.Motion.Easing;
using RallaTo.UserInterface;
using RallaTo.UserInterface.Controls;
using Lightomania.Abstracts;
using Lightomania.Bundles;
using Lightomania.Location.Actions;
using Microsoft.Xna.Framework;

using System;


namespace Lightomania.UserInterface.Screens.Transitions
{
    class DefaultScreenTransition : AppContext
    {
        private const int DURATION = 300;

        private readonly AppScreen _nextScreen;

        private Sprite _fadeSprite;

        private TextLabel _txtLoading;
    
        public DefaultScreenTransition(AppScreen nextScreen)
        {
            _nextScreen = nextScreen;

            _fadeSprite = new Sprite(CommonBundle.pixel);
            _fadeSprite.color = new Color(0, 0, 0);
            _fadeSprite.size = appSize + Vector2.One;
        }

        public void play()
        {
            _fadeSprite.parent = Stage.root;
            _fadeSprite.alpha = 0.1f;

            TweenUtil.tweenSelf(_fadeSprite, DURATION).add(DisplayObject.ALPHA, 1f).onComplete(onTransitionMiddle);

            TextLabel txtLoading = new TextLabel(Stage.root, AppFont.FONT_50);
            txtLoading.text = appData.messages.loading;
            txtLoading.color = FontColor.WHITE;
            txtLoading.position = appSize * 0.5f;
            txtLoading.vAlignment = RallaTo.Display.VAlign.MIDDLE;
            txtLoading.hAlignment = RallaTo.Display.HAlign.CENTER;
            _txtLoading = txtLoading;
        }

        void onTransitionMiddle()
        {
            // The old screen is removed while the overlay is opaque, before the next screen's
            // bundles are requested.
            UI.removeScreen();
            ResourceManager.useBundles(_nextScreen.bundles, () =>
                {
                    UI.changeScreen(_nextScreen);
                    resumePlayLoading();
                });
        }

        private void resumePlayLoading()
        {
            // Input stays off while the overlay fades out, so the new screen cannot be used until
            // onAnimationPlayComplete runs.
            _nextScreen.enabled = false;

            TweenUtil.tweenSelf(_fadeSprite, DURATION, DisplayObject.ALPHA, 0f).onComplete(onAnimationPlayComplete);
            
            TweenUtil.tweenSelf(_txtLoading, 200, DisplayObject.ALPHA, 0f, Linear.easeNone).onComplete(CommonActions.detachDisplayObject);
        }

        private void onAnimationPlayComplete()
        {
            _nextScreen.enabled = true;
            _fadeSprite.detachFromContainer();
        }
    }
}
