/*
 * Builds the pause side panel, whose four buttons (skip level, level map, sound settings, help)
 * slide in from the right edge of the screen. construct builds a background strip in its own
 * container, meant to be shown inside backParentContainer, and precomputes each button's final
 * position. show slides the panel and background to screen width minus 100 while pushing the pause
 * button ahead of the panel's edge; when that ends, the buttons drop in from below with staggered
 * elastic tweens. hide reverses the slide, restores the pause icon and pulls the pause button back
 * no further than its starting x. When done it detaches the buttons, the background and the panel.
 * Help fades the panel, background and pause button out until the next window is removed.
 */
using System;
using System.Collections.Generic;
using RallaTo;
using RallaTo.Display;
using RallaTo.Display.Utils;
using RallaTo.Motion;
using RallaTo.Motion.Easing;
using RallaTo.UserInterface;
using RallaTo.UserInterface.Controls;
using Lightomania.Abstracts;
using Lightomania.Bundles;
using Lightomania.Data;
using Lightomania.Location;
using Lightomania.Location.Actions;
using Lightomania.Utils;
using Microsoft.Xna.Framework;
using Lightomania.UserInterface.Buttons;

namespace Lightomania.UserInterface.Controls
{
    class PausePanel : AppControl
    {
        private const int TWEEN_DURATION = 400;
        private readonly Vector2 _screenSize;
        private readonly DisplayContainer _backParentContainer;
        private readonly LightomaniaIconButton _pauseButton;
        private DisplayContainer _backContainer;
        private const int PANEL_WIDTH = 100;
        private Dictionary<DisplayObject, Vector2> _buttonsEndPositions;
        private DisplayObject[] _buttons;
        /// <summary>
        /// The pause button's x at construction is taken as its resting place; updateHideButton
        /// never moves it right of this.
        /// </summary>
        private Vector2 _pauseButtonHiddenPosition;
        /// <summary>
        /// A quarter of the pause button's width is kept between the panel's moving edge and the
        /// button.
        /// </summary>
        private float _pauseButtonOffset;

        public PausePanel(Vector2 screenSize, DisplayContainer backParentContainer, LightomaniaIconButton pauseButton)
        {
            _screenSize = screenSize;
            _backParentContainer = backParentContainer;
            _pauseButton = pauseButton;
            _pauseButtonHiddenPosition = _pauseButton.position;
            construct();
        }

        private void construct()
        {
            _pauseButtonOffset = _pauseButton.width * 0.25f;
            _backContainer = new DisplayContainer();

            Sprite topBack = new Sprite(CommonBundle.buttons_panel_back_top);
            // Each strip is turned a quarter turn and stretched to the screen height, with y at
            // the bottom, so it spans the full height of the screen.
            topBack.rotation = -(float)Math.PI / 2f;
            topBack.width = _screenSize.Y;
            topBack.y = _screenSize.Y;
            topBack.parent = _backContainer;

            Sprite bottomBack = new Sprite(CommonBundle.buttons_panel_back_bottom);
            bottomBack.rotation = -(float)Math.PI / 2f;
            bottomBack.width = _screenSize.Y;
            bottomBack.y = _screenSize.Y;
            // The bottom strip is shifted right by the height plus width of the top texture, so it
            // sits beside the top strip.
            bottomBack.x = CommonBundle.buttons_panel_back_top.height + CommonBundle.buttons_panel_back_top.width;
            bottomBack.parent = _backContainer;

            LightomaniaIconButton nextLevelButton = new LightomaniaIconButton(CommonBundle.button_back, CommonBundle.icon_skip);
            nextLevelButton.clickAction = () =>
            {
                Navigation.showConfirmationDialog(
                    messages.skipLevel,
                    messages.skipLevelDialogMsg,
                    onConfirmSkipLevel,
                    null,
                    Navigation.Transitions.QUICK
                );
            };
            // The skip button shows only if a next level exists in this pack and is unlocked; e.g.
            // on level 10 of a 10-level pack it is hidden.
            PackData pack = PackList.getPackByNum(appData.packNum);
            LevelData level = pack.getLevelData(appData.levelNum);

            if (level.levelNum < pack.levelsCount)
            {
                nextLevelButton.visible = !pack.getLevelData(level.levelNum + 1).locked;
            }
            else
            {
                nextLevelButton.visible = false;
            }

            LightomaniaIconButton toMenuButton = new LightomaniaIconButton(CommonBundle.button_back, CommonBundle.icon_menu);
            toMenuButton.clickAction = () =>
            {
                // Resets the per-level try counter before leaving for the level map.
                appData.triesInLevelForWingsTip = 0;
                Navigation.gotoLevelMap(app.data.packNum, Navigation.Transitions.LOADING);
            };
            LightomaniaIconButton toMenu = toMenuButton;

            LightomaniaIconButton soundSettingButton = new LightomaniaIconButton(CommonBundle.button_back, CommonBundle.icon_sound);
            soundSettingButton.clickAction = () =>
            {
                Navigation.showSoundSettingsDialog();
            };
            LightomaniaIconButton soundSetting = soundSettingButton;

            LightomaniaIconButton helpButton = new LightomaniaIconButton(CommonBundle.button_back, CommonBundle.icon_question);
            helpButton.clickAction = () =>
            {
                onHelpClick();
            };
            LightomaniaIconButton help = helpButton;

            // Array order sets both the order of the show stagger and the set of buttons detached
            // on hide.
            _buttons = new DisplayObject[]{
                nextLevelButton,
                toMenu,
                soundSetting,
                help
            };

            foreach (DisplayObject item in _buttons) {
                item.scaleXY = LocConstants.UI_BUTTONS_SCALE;
            }

            {
                // Buttons stack in two pairs, 15 apart within a pair and 150 apart between pairs;
                // e.g. height 100 at scale 0.8 gives y values 150, 245, 395 and 490.
                float y = 150;
                _buttonsEndPositions = new Dictionary<DisplayObject, Vector2>();
                _buttonsEndPositions.Add(nextLevelButton, DisplayObject.V(getButtonX(nextLevelButton), y));
                y += 15 + nextLevelButton.height * LocConstants.UI_BUTTONS_SCALE;
                _buttonsEndPositions.Add(toMenu, DisplayObject.V(getButtonX(toMenu), y));
                y += 150;
                _buttonsEndPositions.Add(soundSetting, DisplayObject.V(getButtonX(soundSetting), y));
                y += 15 + soundSetting.height * LocConstants.UI_BUTTONS_SCALE;
                _buttonsEndPositions.Add(help, DisplayObject.V(getButtonX(help), y));
            }
        }

        private void onConfirmSkipLevel()
        {
            app.analytics.logEvent("Skip Level");

            var nextLevelInfo = new SkipLevelCommand();
            nextLevelInfo.execute();
        }

        private void onHelpClick()
        {
            Navigation.showHelpDialog(Navigation.Transitions.QUICK);
            // The handler removes itself, so the fade is undone only once, on the next window
            // removal.
            UI.windowRemovedEvent += onWindowRemoved;
            TweenUtil.tweenSelf(this, 300, ALPHA, 0f);
            TweenUtil.tweenSelf(_backContainer, 300, ALPHA, 0f);
            TweenUtil.tweenSelf(_pauseButton, 300, ALPHA, 0f);
        }

        private void onWindowRemoved(WindowBase obj)
        {
            UI.windowRemovedEvent -= onWindowRemoved;
            TweenUtil.tweenSelf(this, 300, ALPHA, 1f);
            TweenUtil.tweenSelf(_backContainer, 300, ALPHA, 1f);
            TweenUtil.tweenSelf(_pauseButton, 300, ALPHA, 1f);
        }

        private float getButtonX(DisplayObject item)
        {
            // Right-aligns each scaled button inside the PANEL_WIDTH strip.
            return PANEL_WIDTH - item.width * LocConstants.UI_BUTTONS_SCALE;
        }

        public void show()
        {
            enabled = true;

            _pauseButton.icon.resource = LocBundle.loc_icon_eject;
            _pauseButton.icon.rotation = -(float)Math.PI / 2f;
            GameLocation.instance.fadeContent();
            _backContainer.parent = _backParentContainer;
            // The background starts at the panel's own position so both slide together.
            _backContainer.position = position;

            // Clearing earlier tweens lets show interrupt a hide still running, without the two
            // fighting over x.
            TweenUtil.removeSelfTweens(this);
            TweenUtil.removeSelfTweens(_backContainer);
            // The target is the screen width minus 100, which equals PANEL_WIDTH, so the panel
            // ends flush with the right edge; onUpdate receives the tweened panel.
            TweenUtil.tweenSelf(this, TWEEN_DURATION, X, _screenSize.X - 100, null).onComplete(onShowComplete).onUpdate(updateShowButton);
            TweenUtil.tweenSelf(_backContainer, TWEEN_DURATION, X, _screenSize.X - 100);
        }

        private void updateShowButton(object obj)
        {
            DisplayContainer tweenObj = (DisplayContainer)obj;
            // Only moves the button left, ahead of the panel's edge; e.g. offset 20, panel at 900
            // and button at 930: since 900 < 950, the button goes to 880.
            if (tweenObj.x < _pauseButton.x + _pauseButtonOffset)
            {
                _pauseButton.x = tweenObj.position.X - _pauseButtonOffset;
            }
        }

        private void onShowComplete()
        {
            int durationOffset = 0;
            foreach (DisplayObject item in _buttons) {
                item.parent = this;
                Vector2 endPosition;
                // Every button in _buttons was added to this dictionary in construct, so a value
                // is always found.
                _buttonsEndPositions.TryGetValue(item, out endPosition);
                // Each button starts 50 below the bottom of the screen, then rises into place.
                item.position = DisplayObject.V(getButtonX(item), _screenSize.Y + 50);
                TweenUtil.removeSelfTweens(item);
                // The first call delays by durationOffset, then a 700-long elastic move runs; the
                // delay grows by 100 per button, giving starts at 0, 100, 200 and 300.
                TweenUtil.tweenSelf(item, durationOffset)
                    .tween(700)
                        .easing(Elastic.easeOutWith(7, 10))
                        .add(DisplayObject.POSITION, endPosition);
                durationOffset += PANEL_WIDTH;
            }
        }

        public void hide()
        {
            enabled = false;

            _pauseButton.icon.resource = LocBundle.loc_icon_pause;
            _pauseButton.icon.rotation = 0;
            GameLocation.instance.unfadeContent();

            TweenUtil.removeSelfTweens(this);
            TweenUtil.removeSelfTweens(_backContainer);
            TweenUtil.tweenSelf(_backContainer, TWEEN_DURATION, X, _screenSize.X + 100);
            // The panel and background slide off-screen to the right of the screen width.
            TweenUtil.tweenSelf(this, TWEEN_DURATION, X, _screenSize.X + 100, null).onComplete(onHideComplete).onUpdate(updateHideButton);
        }

        private void updateHideButton(object obj)
        {
            DisplayContainer tweenObj = (DisplayContainer)obj;
            // While the pause button is left of its resting x, it follows the panel's edge; once
            // the edge would carry it past that x, it is clamped there.
            if (tweenObj.x > _pauseButton.x + _pauseButtonOffset && _pauseButton.x < _pauseButtonHiddenPosition.X)
            {
                _pauseButton.x = tweenObj.x - _pauseButtonOffset;
            }
            else if (tweenObj.x - _pauseButtonOffset > _pauseButtonHiddenPosition.X)
            {
                _pauseButton.x = _pauseButtonHiddenPosition.X;
            }
        }

        private void onHideComplete()
        {
            foreach (DisplayObject item in _buttons) {
                // The buttons are detached here and re-parented in onShowComplete on the next
                // show.
                item.detachFromContainer();
            }
            _backContainer.parent = null;
            // The panel also removes itself from its parent once hidden.
            parent = null;
        }
    }
}
