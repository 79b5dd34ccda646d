/*
 * Shows a level's tip clips in waves, fading each wave in and out on the location's tips layer.
 * Initialization loads the tip list for the level, subscribes to character, car and router events,
 * and builds the first wave from tips that have no prevTip. The update hook shows that wave once a
 * delay completes. Each later gameplay event hides the current wave and builds the next one from
 * tips whose prevTip names a tip in the wave just shown. When an event yields no new tips, the
 * controller removes itself.
 */
using System;
using System.Collections.Generic;
using RallaTo.Display;
using RallaTo.Engine.Core;

using Microsoft.Xna.Framework;
using Lightomania.Location.Abstracts;
using Lightomania.Location.Elements.Char;
using RallaTo.Motion;
using RallaTo.Display.Utils;
using Microsoft.Xna.Framework.Graphics;

namespace Lightomania.Location.Tips
{
    class TipsController:LocController
    {
        /// <summary>
        /// Holds back the first wave after initialization; onUpdate polls it and stops updating
        /// once it completes.
        /// </summary>
        private DelayActivity _delay = new DelayActivity(500f);
         
        /// <summary>
        /// Tips not yet created. Entries move from this list into _currentShowedTips as their clips
        /// are built, so each tip is created at most once.
        /// </summary>
        private List<LocationTips> _currentLevelTips = new List<LocationTips>();

        /// <summary>
        /// Tips of the wave on screen. getCurrentTipsToShow matches prevTip against these names to
        /// pick the next wave.
        /// </summary>
        private List<LocationTips> _currentShowedTips = new List<LocationTips>();

        /// <summary>
        /// Clips of the current wave, keyed by tip name. hideCurrentTips fades them and empties the
        /// map, so show and hide only ever touch the latest wave.
        /// </summary>
        private Dictionary<string, MovieClip> _tipMovies = new Dictionary<string, MovieClip>();

        public TipsController():base()
        {
        }

        protected override void onInitialize()
        {
            _currentLevelTips = LocationTips.getData(loc.levelNum, PackList.patchVersionPackNum(loc.packNum,loc.levelNum));

            // With no tips for this level, nothing is subscribed and the controller never becomes
            // updatable. The unsubscriptions in onDispose are then harmless no-ops.
            if (_currentLevelTips.Count == 0)
            {
                return;
            }

            if (loc.charPurple != null)
            {
                loc.charPurple.sightActivateEvent += onSightActivate;
            }

            if (loc.charRed != null)
            {
                loc.charRed.sightActivateEvent += onSightActivate;
            }

           

            loc.charShootEvent += onCharShoot;
            loc.carTouchEvent += onCarTouch;
            loc.routerTouchEvent += onRouterTouch;

            // Character sleep stays off until the first shot; onCharShoot turns it back on.
            loc.charSleepEnabled = false;

            isUpdatable = true;

            createCurrentTips();
        }

        protected override void onDispose()
        {
            if (loc.charPurple != null)
            {
                loc.charPurple.sightActivateEvent -= onSightActivate;
            }

            if (loc.charRed != null)
            {
                loc.charRed.sightActivateEvent -= onSightActivate;
            }

            loc.charShootEvent -= onCharShoot;
            loc.carTouchEvent -= onCarTouch;
            loc.routerTouchEvent -= onRouterTouch;
        }

        private void onCarTouch()
        {
            hideCurrentAndTryToShowNewTips();
        }

        private void onRouterTouch()
        {
            hideCurrentAndTryToShowNewTips();
        }

        private void hideCurrentAndTryToShowNewTips()
        {
            hideCurrentTips();
            // Order matters here: createCurrentTips selects from _currentShowedTips before
            // clearing it, so the next wave is found from the wave just hidden. Example: tips A
            // (no prevTip), B (prevTip "A") and C (prevTip "B") show as A first, then B on the
            // next event, then C. The event after that finds nothing, leaves _currentShowedTips
            // empty and removes the controller.
            createCurrentTips();
            showCurrentTips();

            if (_currentShowedTips.Count == 0)
            {
                removeSelf();
            }
        }

        private void onCharShoot(CharEntity charEntity)
        {
            loc.charSleepEnabled = true;

            hideCurrentAndTryToShowNewTips();
        }

        private void onSightActivate(bool active)
        {
            if (active)
            {
                hideCurrentAndTryToShowNewTips();
            }
            else
            {
                // Losing sight fades the current wave back in without advancing; only gaining
                // sight moves on to the next wave.
                showCurrentTips();
            }
        }

        protected override void onUpdate()
        {
            if (_delay.complete)
            {
                showCurrentTips();
                // Turning updates off makes this first show run only once.
                this.isUpdatable = false;
            }
        }

        private void createCurrentTips()
        {
            List<LocationTips> levelTipsToShow = getCurrentTipsToShow();
            // Cleared only after the selection above, because the selection still needed the
            // previous wave.
            _currentShowedTips.Clear();

            foreach (LocationTips currentLevelTip in levelTipsToShow)
            {
                MovieClip movie;

                if (currentLevelTip.resource != null)
                {
                    movie = new MovieClip(currentLevelTip.resource);
                }
                else if(currentLevelTip.resourceType != null)
                {
                    movie = (MovieClip) Activator.CreateInstance(currentLevelTip.resourceType);
                }
                else
                {
                    // A tip with neither resource nor resourceType ends the whole pass. Later tips
                    // in this batch are not created and stay in _currentLevelTips, while tips
                    // already built in this call remain in the wave.
                    return;
                }

                // Only direct children whose exact runtime type is TextLabel or TextField are
                // localized, using the child's name as the message key.
                foreach (DisplayObject displayObject in movie.children)
                {
                    if (displayObject.GetType() == typeof(TextLabel) || displayObject.GetType() == typeof(TextField))
                    {
                        TextBase label = displayObject as TextBase;
                        label.text = app.data.messageBundle.getMessage(label.name);
                    }
                }


                // Dictionary.Add throws if two tips created in one wave share a name.
                _tipMovies.Add(currentLevelTip.name, movie);
                movie.position = currentLevelTip.position;
                // Starts invisible; showCurrentTips fades it in.
                movie.alpha = 0;
                loc.tipsLayer.addChild(movie);

                _currentLevelTips.Remove(currentLevelTip);
                _currentShowedTips.Add(currentLevelTip);
            }
        }

        private List<LocationTips> getCurrentTipsToShow()
        {
            List<LocationTips> levelTipsToShow = new List<LocationTips>();

            foreach (LocationTips currentLevelTip in _currentLevelTips)
            {
                foreach (LocationTips currentShowedTip in _currentShowedTips)
                {
                    if (currentLevelTip.prevTip == currentShowedTip.name)
                    {
                        levelTipsToShow.Add(currentLevelTip);
                    }
                }

                // Root tips qualify on any pass. Because createCurrentTips removes created tips
                // from _currentLevelTips, they normally join only the first wave.
                if (currentLevelTip.prevTip == null)
                {
                    levelTipsToShow.Add(currentLevelTip);
                }
            }

            return levelTipsToShow;
        }

        private void showCurrentTips()
        {
            foreach (KeyValuePair<string, MovieClip> item in _tipMovies)
            {
                MovieClip tipMovie = item.Value;

                if (tipMovie != null)
                {
                    // Cancels any running fade on the clip so the fade-in does not compete with an
                    // earlier fade-out.
                    TweenUtil.removeSelfTweens(tipMovie);
                    TweenUtil.tweenSelf(tipMovie, 400).add(DisplayObject.ALPHA, 1).onComplete(delegate()
                    {
                        // The clip's animation and its children start only after the fade-in
                        // finishes.
                        AnimationUtil.play(tipMovie);
                        DisplayUtil.playAllChildren(tipMovie);
                    });
                }
            }
        }

        private void hideCurrentTips()
        {
            foreach (KeyValuePair<string, MovieClip> item in _tipMovies)
            {
                MovieClip moveToHide = item.Value;

                if (moveToHide != null)
                {
                    TweenUtil.removeSelfTweens(moveToHide);
                    // Clips are only faded to alpha 0 here. They stay on the tips layer but leave
                    // _tipMovies, so later shows skip them.
                    TweenUtil.tweenSelf(moveToHide, 400).add(DisplayObject.ALPHA, 0);
                }
            }
            _tipMovies.Clear();
        }


    }
}
