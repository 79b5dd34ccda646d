/*
 * Builds a lamp-shaped level button from one level's data: a lamp icon, three flash markers lit by
 * the number of flashes collected, a centred level number, a highlight sprite, a pair of wings
 * when the super bonus was collected, and a lock icon. The isBlocked check decides in construct
 * which of these are attached, so Application.instance must be available before a button is
 * created. The levelCompleted setter switches the icon frame, the highlight and the label colour.
 * startBlink hooks blink onto the frame event, which steps the icon through _blinkFrames one entry
 * per frame; after the last entry stopBlink restores the frame and blinkCompleteEvent is raised.
 */
using System;
using RallaTo.Common.Utils;
using RallaTo.Display;
using RallaTo.Display.Utils;
using RallaTo.UserInterface.Controls;
using Lightomania.Abstracts;
using Lightomania.Bundles;
using Lightomania.Data;
using Lightomania.UserInterface.Controls;
using Microsoft.Xna.Framework;

namespace Lightomania.UserInterface.LevelsPack
{
    internal class LevelButton : ButtonBase
    {
        private readonly LevelData _levelData;
        public readonly PackData packData;
        private Sprite _icon;
        private Sprite[] _flashes;
        private TextLabel _label;
        private bool _levelCompleted;
        private int _timer;
        private Sprite _blick;

        /// <summary>
        /// Icon frame for each blink tick; there are 12 entries, so a blink lasts 12 frame events
        /// and alternates frames 0 and 1.
        /// </summary>
        private int[] _blinkFrames =
        {
            0, 1, 0, 1, 0, 1, 1, 0, 0, 1, 0, 1
        };

        public LevelButton(LevelData levelData, PackData packData)
        {
            _levelData = levelData;
            this.packData = packData;
            construct();
        }

        private void construct()
        {
            _icon = new Sprite(CommonBundle.icon_lamp);

            if (!isBlocked)
            {
                _flashes = new[]
                {
                    new Sprite(), new Sprite(), new Sprite()
                };

                for (int i = 0; i < 3; i++)
                {
                    _flashes[i].position = CommonBundle.icon_lamp.points["p_flash" + i];
                    // Marker i is lit when i + 1 is at most flashesCollected; with 2 collected,
                    // markers 0 and 1 are on and marker 2 is off.
                    _flashes[i].resource = i + 1 > _levelData.flashesCollected ? CommonBundle.flash_off : CommonBundle.flash_on;
                    _flashes[i].scaleXY = 0.8f;
                    _flashes[i].parent = this;
                }
            }
            _label = new TextLabel(AppFont.FONT_45);

            Vector2 p_levelNumLT = CommonBundle.icon_lamp.points["p_levelNum_LT"];
            Vector2 p_levelNumRB = CommonBundle.icon_lamp.points["p_levelNum_RB"];
            _label.width = p_levelNumRB.X - p_levelNumLT.X;
            _label.color = FontColor.LEVEL_BUTTON_BLUE;
            _label.hAlignment = HAlign.CENTER;
            _label.text = levelNum.ToString();
            _label.position = p_levelNumLT;
            // The label is only attached further down when the level is neither locked nor
            // blocked.
            _label.visible = !_levelData.locked;

            _blick = new Sprite(CommonBundle.button_lamp_blick);
            _blick.position = CommonBundle.icon_lamp.points["p_lampBlick"];
            if (_levelData.superBonusCollected)
            {
                DisplayContainer container = new DisplayContainer();
                {
                    Sprite leftBrick = new Sprite(CommonBundle.wing);
                    leftBrick.parent = container;
                    leftBrick.position = DisplayObject.V(90, 0);
                    leftBrick.scaleXY = 0.75f;

                    Sprite rigthWing = new Sprite(CommonBundle.wing);
                    rigthWing.parent = container;
                    rigthWing.flipHorizontal = true;
                    rigthWing.scaleXY = 0.75f;
                    rigthWing.position = DisplayObject.V(-20, 0);

                    container.parent = this;
                    container.position = DisplayObject.V(0, 30);
                }
            }
            _icon.parent = this;

            // Locked levels show a lock, but blocked ones do not; they get icon frame 2 instead.
            if (_levelData.locked && !isBlocked)
            {
                Sprite lockIcon = new Sprite(CommonBundle.level_button_lock);
                lockIcon.parent = this;
                lockIcon.position = DisplayObject.V(70, 70);
            }

            if (isBlocked)
            {
                _icon.currentFrame = 2;
            }

            if (!_levelData.locked && !isBlocked)
            {
                _label.parent = this;
            }

            _blick.parent = this;
        }

        public event Action<LevelButton> blinkCompleteEvent;

        public bool isBlocked
        {
            // Example: with purchases enabled, 10 default unlocked levels and not all levels
            // bought, level 11 is blocked and level 10 is not.
            get { return app.gameConfig.buyLevelsPurchaseEnabled && _levelData.levelNum > app.gameConfig.defaultUnlockedLevels && !app.data.allLevelsBought; }
        }

        protected override void setPressedState()
        {
        }

        protected override void setReleasedState()
        {
        }

        public void blink()
        {
            _icon.currentFrame = _blinkFrames[_timer];
            _timer++;
            if (_timer == _blinkFrames.Length)
            {
                stopBlink();
                EventUtil.dispatch(blinkCompleteEvent, this);
            }
        }

        public void startBlink()
        {
            _timer = 0;
            enterFrameEvent += blink;
        }

        public void stopBlink()
        {
            enterFrameEvent -= blink;
            // Frame 0 marks a completed level and frame 1 an uncompleted one, matching the
            // levelCompleted setter.
            _icon.currentFrame = _levelCompleted ? 0 : 1;
        }

        public override Microsoft.Xna.Framework.Rectangle hitArea
        {
            // Hits are tested against a rectangle taken from the lamp icon's size alone.
            get { return _icon.size.toRect(); }
        }

        public int levelNum
        {
            get { return _levelData.levelNum; }
        }

        public LevelData levelData
        {
            get { return _levelData; }
        }

        public Application app
        {
            get { return Application.instance; }
        }

        public bool levelCompleted
        {
            get { return _levelCompleted; }
            set
            {
                // The value is stored even for blocked buttons, whose icon keeps frame 2 and whose
                // visuals are left as built.
                _levelCompleted = value;

                // unlocked and completed
                if (!isBlocked)
                {
                    _icon.currentFrame = _levelCompleted ? 0 : 1;
                    _blick.visible = _levelCompleted;
                    _label.color = _levelCompleted ? FontColor.ORANGE : FontColor.WHITE;
                }
            }
        }

        /// <summary>
        /// Row and column on the page, assigned by LevelsPageRenderer.addItem.
        /// </summary>
        public MatrixIndex index;
    }
}
