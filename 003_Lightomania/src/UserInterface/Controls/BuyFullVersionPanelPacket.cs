/*
 * Displays a "full version" label and a basket button, both centered on the control's origin,
 * above a layer that keeps swapping in randomly chosen animations. When the control is added to
 * the stage, it subscribes to per-frame updates and starts an animation. It then counts down a
 * random number of frames, and when the count drops below zero it replaces the clip with another
 * random one and resets the countdown. Removal from the stage detaches all three handlers. The
 * button either runs a caller-supplied action or falls back to a capture dialog that leads to the
 * full version.
 */
using System;
using System.Collections.Generic;
using RallaTo.Display;
using RallaTo.Display.Utils;
using Lightomania.Abstracts;
using Lightomania.Bundles;
using Lightomania.UserInterface.Buttons;
using RallaTo.Common.Utils;
using System.Text.RegularExpressions;
using RallaTo.Engine.Resources;

namespace Lightomania.UserInterface.Controls
{
    internal class BuyFullVersionPanelPacket : AppControl
    {
        private readonly String _locationName;
        private readonly Action _clickAction;

        /// <summary>
        /// This container holds at most one animation clip at a time; startAnimation replaces
        /// whatever is in it.
        /// </summary>
        private DisplayContainer _animationsContainer;

        /// <summary>
        /// The list is static and shared by every instance. Each pick is independent, so the same
        /// clip can come up twice in a row.
        /// </summary>
        private static List<MovieClipResource> _animations = new List<MovieClipResource>
            {
                CommonBundle.buy_full_version_animation_1,
                CommonBundle.buy_full_version_animation_2,
            };


        private MovieClip _currentAnimation;

        /// <summary>
        /// These bounds pass through Stage.timeToFrames to set the countdown in _time.
        /// </summary>
        private const int MIN_PLAY_TIME = 3000;
        private const int MAX_PLAY_TIME = 6000;
        private int _time;

        public BuyFullVersionPanelPacket(String locationName, Action clickAction = null)
        {
            _locationName = locationName;
            _clickAction = clickAction;
            
            construct();


            addedToStageEvent += onAddedToStage;
            removedFromStageEvent += removedFromStage;
        }

        #region Eventhandlers
        /// <summary>
        /// The added-to-stage handler is detached here too, so adding the control to the stage
        /// again does not restart the animation cycle.
        /// </summary>
        private void removedFromStage(DisplayObject obj)
        {
            this.addedToStageEvent -= onAddedToStage;
            this.removedFromStageEvent -= removedFromStage;
            this.enterFrameEvent -= onEnterFrame;
        }
        private void onAddedToStage(DisplayObject obj)
        {
            this.enterFrameEvent += onEnterFrame;
            startAnimation();
        }

        private void onEnterFrame()
        {
            // The swap is driven only by this countdown; a clip started by playToEnd may be cut
            // off or sit finished until the timer runs out.
            _time--;
            if (_time < 0)
            {
                startAnimation();
            }
        }
        #endregion

        private void startAnimation()
        {
            // A random value between the two constants is converted to frames, and onEnterFrame
            // counts that down.
            _time = Stage.timeToFrames(RandomUtil.randomInt(MIN_PLAY_TIME, MAX_PLAY_TIME));

            if (_currentAnimation != null)
            {
                // The old clip is detached first, so clips never pile up in the container.
                _currentAnimation.parent = null;
            }
            _currentAnimation = new MovieClip(ListUtil.getRandomItem(_animations));
            _currentAnimation.parent = _animationsContainer;
            AnimationUtil.playToEnd(_currentAnimation);
        }

        private void construct()
        {
            _animationsContainer = new DisplayContainer();

            var regex = new Regex(@"\b(\w+)");
            String msg = messages.fullVersion;
            Match match = regex.Match(msg);

            // Group 0 is the whole match, which is the first run of word characters in the
            // message.
            String firstWord = match.Groups[0].Value;



            var firstWordLabel = new TextLabel(AppFont.FONT_25) { text = firstWord };
            // The field is only five wider than the first word, which makes the centered message
            // wrap at about that width.
            var f = new TextField(AppFont.FONT_25)
                {
                    hAlignment = HAlign.CENTER,
                    size = new Microsoft.Xna.Framework.Vector2(firstWordLabel.textWidth + 5, 100),
                    text = messages.fullVersion,
                    color = new Microsoft.Xna.Framework.Color(0,0,102)
                };

            // Offsetting by half the width centers the text horizontally on x = 0, 120 above the
            // origin.
            f.position = V(-f.size.X * 0.5f, -120);

            
            var backButton = new LightomaniaIconButton(CommonBundle.button_back, CommonBundle.icon_basket);
            // A supplied action replaces the default purchase flow rather than adding to it.
            if (_clickAction != null)
            {
                backButton.clickAction += _clickAction;
            }
            else
            {
                backButton.clickAction += onBuyButton;
            }
            // Half the bounds is subtracted so the button is centered on the origin, matching the
            // text above it.
            backButton.position = V(-backButton.internalBounds.Width * 0.5f, -backButton.internalBounds.Height * 0.5f);


            _animationsContainer.parent = this;
            f.parent = this;
            backButton.parent = this;
        }

        private void onBuyButton()
        {
            Navigation.showCaptureDialog(delegate
            {
                Navigation.gotoFullVersion(_locationName);
            }, null, Navigation.Transitions.QUICK);
        }
    }
}
