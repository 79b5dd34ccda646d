/*
 * Shows one of three tip animations near the char with a fade in, and fades it out on hide. The
 * three renderers are built once from the char's type and added as components at initialization.
 * show and hide only put one of them on the tips layer or take it off, and isVisible pairs the
 * calls so that a repeated show or hide does nothing.
 */
namespace Lightomania.Location.Elements.Char.Components
{
    using RallaTo.Common.Utils;
    using RallaTo.Display;
    using RallaTo.Display.Utils;
    using RallaTo.Engine.Renderers;
    using RallaTo.Motion;
    using Lightomania.Bundles;
    using Lightomania.Location.Abstracts;
    using Lightomania.Location.Data;
    using Microsoft.Xna.Framework;
    using System;
    using System.Collections.Generic;

    public class DreamTipsController : CharController
    {
        /// <summary>
        /// This flips as soon as a fade starts, not when the fade finishes.
        /// </summary>
        public bool isVisible;
        /// <summary>
        /// Index into _animations of the tip last shown; hide uses it to fade out that same
        /// renderer.
        /// </summary>
        private int _currentAnimation;
        private List<MovieClipRenderer> _animations = new List<MovieClipRenderer>(3);

        protected override void onInitialize()
        {
            this.fillAnimations();
            foreach (MovieClipRenderer renderer in this._animations)
            {
                base.addComponent(renderer);
            }
        }

        public void show()
        {
            if (!this.isVisible)
            {
                Vector2 a = LocController.V(0.0f, -50f);
                this._currentAnimation = RandomUtil.randomInt(0, 2);
                MovieClipRenderer animation = this._animations[this._currentAnimation];
                // The position is taken once, from the char's position plus the (0, -50) offset,
                // so the tip stays where it was placed when shown.
                animation.position = base.charEntity.position.vector + a;
                animation.layer = LocController.loc.tipsLayer;
                AnimationUtil.play(animation);
                // Alpha is reset to zero after play, so each show fades in from invisible over
                // 500.
                animation.clip.alpha = 0.0f;
                TweenUtil.tweenSelf(animation.clip, 500).add<float>(DisplayObject.ALPHA, 1f);
                this.isVisible = true;
            }
        }

        public void hide()
        {
            if (this.isVisible)
            {
                MovieClipRenderer renderer = this._animations[this._currentAnimation];
                TweenUtil.tweenSelf(renderer.clip, 500).add<float>(DisplayObject.ALPHA, 0.0f).onComplete(delegate {
                    // The layer is cleared only after the fade completes, which keeps the tip
                    // drawn while it fades out.
                    renderer.layer = null;
                });
                this.isVisible = false;
            }
        }

        private void fillAnimations()
        {
            // A RED char gets tips 2, 3 and 5, and any other type gets 1, 4 and 5, so the list
            // holds three renderers either way.
            if (base.charEntity.type == CharType.RED)
            {
                this._animations.Add(new MovieClipRenderer(LocBundle.dream_tip2));
                this._animations.Add(new MovieClipRenderer(LocBundle.dream_tip3));
                this._animations.Add(new MovieClipRenderer(LocBundle.dream_tip5));
            }
            else
            {
                this._animations.Add(new MovieClipRenderer(LocBundle.dream_tip1));
                this._animations.Add(new MovieClipRenderer(LocBundle.dream_tip4));
                this._animations.Add(new MovieClipRenderer(LocBundle.dream_tip5));
            }
        }
    }
}
