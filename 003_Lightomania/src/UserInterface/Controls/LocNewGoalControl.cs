/*
 * Builds the level's formula strip: a background clip, a flash counter, a jumps panel and two wing
 * sprites whose progress frames advance as flashes are won. An invisible button the size of the
 * strip opens a tips panel that slides up from its own container, and any stage press that does
 * not hit a button slides it back down. The control listens to the shared GameLocation for flash
 * and game-state changes. When the level reaches its goal within the jump limit, it plays delayed
 * effects and, with three flashes, swaps the progress wings for full ones.
 */
using System;
using RallaTo.Display;
using RallaTo.Display.Utils;
using RallaTo.Engine.Particles;
using RallaTo.Motion;
using RallaTo.Motion.Properties;
using RallaTo.UserInterface.Controls;
using Lightomania.Abstracts;
using Lightomania.Bundles;
using Lightomania.Data;
using Lightomania.Location;
using Microsoft.Xna.Framework;

namespace Lightomania.UserInterface.Controls
{
    class LocationFormulaControl : AppControl
    {
        /// <summary>
        /// Milliseconds for each slide of the tips panel; setTipsContent waits a little longer than
        /// this before swapping content.
        /// </summary>
        private const int SHOW_HIDE_DURATION = 400;

        private MovieClip _back;
        private LocJumpsInfoPanel _jumpInfoPanel;
        private Sprite _rightWing;
        private Sprite _rightWingProgress;
        private Sprite _leftWing;
        private Sprite _leftWingProgress;
        private SpriteButton _hiddenButton;
        private DisplayContainer _tipsPanel;
        private DisplayContainer _tipsPanelContainer;
        /// <summary>
        /// True from the moment showPanel is called until hidePanel runs; it is set even if
        /// showPanel returns early.
        /// </summary>
        private bool _panelIsShowed;
        private LevelFlashesLabel _flashesLabel;

        public LocationFormulaControl()
        {
            construct();
        }

        private void construct()
        {
            addedToStageEvent +=onAddedToStage;
            removedFromStageEvent += onRemovedFromStage;

            // Created first so that the tips panel, once attached to it, is the earliest child
            // added here.
            _tipsPanelContainer = new DisplayContainer {parent = this};

            _back = new MovieClip(LocBundle.loc_formula_back) { parent = this };
            _flashesLabel = new LevelFlashesLabel{parent = this, position = LocBundle.loc_formula_back.points["p_flashLabel"]};

            _jumpInfoPanel = new LocJumpsInfoPanel() {totalJumps = 0, maxJumps = loc.levelConfig.maxJumps};
            _jumpInfoPanel.position = LocBundle.loc_formula_back.points["p_jumpsInfo"];
            _jumpInfoPanel.parent = this;

            // Negative scaleX mirrors the shared wing image to make the left wing; full wings stay
            // hidden until the goal effect reveals them.
            _leftWing = new Sprite(LocBundle.loc_wing) {scaleX = -0.65f, scaleY = 0.65f, position = LocBundle.loc_formula_back.points["p_leftWing"], visible = false};
            _leftWingProgress = new Sprite(LocBundle.loc_wing_progress) { scaleX = -0.65f, scaleY = 0.65f, position = _leftWing.position};

            // The right wing is placed from the same "p_leftWing" point, shifted 5 pixels right.
            _rightWing = new Sprite(LocBundle.loc_wing) {position = LocBundle.loc_formula_back.points["p_leftWing"] + V(5, 0), visible = false, scaleXY = 0.65f};
            _rightWingProgress = new Sprite(LocBundle.loc_wing_progress) {position = _rightWing.position, scaleXY = 0.65f};

            _leftWingProgress.parent = this;
            _rightWingProgress.parent = this;

            _rightWing.parent = this;
            _leftWing.parent = this;

            loc.flashCountChangeEvent+=onFlashWon;
            loc.gameStateChangeEvent+=onGameStateChange;

            // Read after the other children are attached so the invisible button covers their
            // combined area.
            var size = internalBounds;
            _hiddenButton = new SpriteButton(LocBundle.loc_pixel)
            {
                color = new Color(100, 0, 0),
                parent = this,
                size = V(size.Width, size.Height),
                alpha = 0
            };
            _hiddenButton.pressEvent += onHiddenButtonPress;
            _tipsPanel = new LocationWingsTips();

            var firstPackNum = PackList.getFirstAvailablePackNum();
            // The intro tip opens by itself, half a second after construction, only on level 3 of
            // the first available pack.
            if (firstPackNum != null && loc.levelNum == 3)
            {
                if (loc.packNum == firstPackNum.Value && firstPackNum != null)
                {
                    TweenUtil.tweenSelf(this, 500).onComplete(showPanel);
                }
            }
        }

        /// <summary>
        /// Stage press listening is tied to being on stage, so the handler is dropped when the
        /// control leaves.
        /// </summary>
        private void onRemovedFromStage(DisplayObject obj)
        {
            Stage.input.pressEvent-=onStagePress;
        }

        private void onStagePress()
        {
            // Stage.pressedButton is checked so that a press on a button, such as the hidden one
            // that opens the panel, does not close it again.
            if (_tipsPanel.parent != null && _panelIsShowed && Stage.pressedButton == null)
            {
                hidePanel();
            }
        }

        private void onAddedToStage(DisplayObject obj)
        {
            Stage.input.pressEvent+=onStagePress;
        }

        private void onHiddenButtonPress(SpriteButton obj)
        {
            if (!_panelIsShowed)
            {
                showPanel();
            }
        }

        /// <summary>
        /// Slides the current tips panel from y 0 up to y = 55 - height, centred horizontally on
        /// the app. For example, app width 1280, panel width 600 and this control at x 100 give
        /// posX = (1280 - 600) * 0.5 - 100 = 240.
        /// </summary>
        private void showPanel()
        {
            _panelIsShowed = true;
            TweenUtil.removeSelfTweens(_tipsPanel);

            float y1 = _tipsPanel.position.Y;
            float y2 = -_tipsPanel.size.Y + 55;

            // If the panel already sits at its shown height, nothing is restarted.
            if (Math.Abs(y1 - (y2)) < LocConstants.ZERO_EPSILON)
            {
                return;
            }

            float posX = (app.size.X - _tipsPanel.size.X) * 0.5f - position.X;
            _tipsPanel.parent = _tipsPanelContainer;
            _tipsPanel.position = V(posX, 0);
            TweenUtil.tweenSelf(_tipsPanel, SHOW_HIDE_DURATION).add(DisplayObject.POSITION, V(posX, -_tipsPanel.size.Y + 55));
        }

        /// <summary>
        /// Slides the panel down to y 55 and detaches it when the tween ends, so a later showPanel
        /// re-attaches it.
        /// </summary>
        private void hidePanel()
        {
            _panelIsShowed = false;
            TweenUtil.removeSelfTweens(_tipsPanel);
            float posX = (app.size.X - _tipsPanel.size.X) * 0.5f - position.X;
            TweenUtil.tweenSelf(_tipsPanel, SHOW_HIDE_DURATION).add(DisplayObject.POSITION, V(posX, 55)).onComplete(_tipsPanel.detachFromContainer);
        }

        private void onGameStateChange()
        {
            // Two independent timers: after 600 ms the jump bonus plays and the wings advance one
            // frame; after 1600 ms, with three flashes, the full wings replace the progress ones.
            if (loc.gameState == GameState.GOAL)
            {
                if (loc.jumpsCount <= loc.levelConfig.maxJumps)
                {
                    TweenUtil.tweenSelf(this, 600).onComplete(() =>
                    {
                        playJumpBonusEffect(V(_jumpInfoPanel.position.X + 40, _jumpInfoPanel.y));
                        addProgress();
                    });
                }

                if (loc.jumpsCount <= loc.levelConfig.maxJumps && loc.flashCount == 3)
                {
                    TweenUtil.tweenSelf(this, 1600).onComplete(() =>
                    {
                        _leftWing.visible = true;
                        _rightWing.visible = true;
                        _leftWingProgress.visible = false;
                        _rightWingProgress.visible = false;
                        playWingsEffect(LocBundle.loc_formula_back.points["p_leftWing"]);
                    });
                }
            }
        }

        /// <summary>
        /// Each flash won advances both progress wings one frame and refreshes the counter label.
        /// </summary>
        private void onFlashWon()
        {
            addProgress();
            _flashesLabel.flashCount = loc.flashCount;
        }

        private void addProgress()
        {
            AnimationUtil.gotoNextFrame(_leftWingProgress);
            AnimationUtil.gotoNextFrame(_rightWingProgress);
        }

        private void playWingsEffect(Vector2 position)
        {
            SoundHelper.playUi(SoundRes.particles_jump_bonus_appear);

            var particlesEmitter = ParticlesEmitter.create(CommonParticles.star_appear);
            particlesEmitter.position = position;
            // autoPutToPool is turned off here and the emitter is kept as a child of this control.
            particlesEmitter.autoPutToPool = false;
            particlesEmitter.scaleXY = 0.3f;
            addChild(particlesEmitter);
        }

        private void playJumpBonusEffect(Vector2 position)
        {
            SoundHelper.playUi(SoundRes.particles_jump_bonus_appear);

            var particlesEmitter = ParticlesEmitter.create(CommonParticles.jump_bonus_appear);
            particlesEmitter.position = position;
            particlesEmitter.scaleXY = 0.5f;
            particlesEmitter.autoPutToPool = false;
            addChild(particlesEmitter);
        }

        /// <summary>
        /// While the old panel is shown, it is hidden first and the new content appears 440 ms
        /// later, just after the 400 ms hide tween has ended and detached it. Otherwise any
        /// attached old panel is detached at once and the new one slides in.
        /// </summary>
        public void setTipsContent(DisplayContainer tipsContent)
        {
            if (_panelIsShowed)
            {
                
                hidePanel();
                TweenUtil.tweenSelf(this, 400+40).onComplete(() =>
                {
                    _tipsPanel = tipsContent;
                    showPanel();
                });
            }
            else
            {
                if (_tipsPanel != null && _tipsPanel.parent != null)
                {
                    _tipsPanel.detachFromContainer();
                }
                _tipsPanel = tipsContent;
                showPanel();
            }
        }

        public LocJumpsInfoPanel jumpInfoPanel
        {
            get { return _jumpInfoPanel; }
        }


        /// <summary>
        /// Every access reads the GameLocation singleton, so all handlers act on the current
        /// location.
        /// </summary>
        public GameLocation loc
        {
            get
            {
                return GameLocation.instance;
            }
        }
    }

    class LocationWingsTips : AppControl
    {
        public LocationWingsTips()
        {
            construct();
        }

        /// <summary>
        /// The width is set first because the label is sized from it (600 - 60 = 540 wide). The
        /// height is then fitted to the text: a textHeight of 100 gives 100 + 60 + 49 = 209. The
        /// background is 50 taller, 259, which may fill the strip left below the panel when it is
        /// raised.
        /// </summary>
        private void construct()
        {
            size = V(600, 0);
            var bg = new Slice9Panel(CommonBundle.black_panel_bg) { parent = this, alpha = 0.6f};
            var label = new TextField(this, AppFont.FONT_35) {size = new Vector2(size.X - 60, 200), position = V(30, 30), hAlignment = HAlign.CENTER, text = messages.formulaTip};
            size = V(600, label.textHeight + 60 + 49);
            bg.size = V(size.X, size.Y + 50);
        }
    }

    class LocJumpsInfoPanel : AppControl
    {
        /// <summary>
        /// Exposes totalJumps through a getter and setter pair as an IntProperty for the Motion
        /// tween helpers.
        /// </summary>
        public static readonly IntProperty<JumpsInfoPanel> TOTAL_JUMPS =
            new IntProperty<JumpsInfoPanel>(obj => obj.totalJumps, (obj, value) => obj.totalJumps = value);

        private Sprite _jumpBonusIcon;
        private TextLabel _totalJumpsLabel;
        private TextLabel _maxJumpsLabel;
        private int _totalJumps;
        private int _maxJumps;
        private Sprite _back;
        private bool _isFailState;

        public LocJumpsInfoPanel()
        {
            construct();
        }

        private void construct()
        {
            _back = new Sprite(LocBundle.loc_jumps_panel_back);
            _back.parent = this;

            _jumpBonusIcon = new Sprite(LocBundle.loc_award_jump);
            _jumpBonusIcon.position = V(-3, 20);
            _jumpBonusIcon.parent = this;

            // The labels read "total / max": the total is right-aligned 8 px left of this centre,
            // the slash sits on it and the maximum is left-aligned 8 px right of it.
            var center = V(_back.width*.5f + 5, 0);

            _totalJumpsLabel = new TextLabel(AppFont.LOC_FONT_30);
            _totalJumpsLabel.hAlignment = HAlign.RIGHT;
            _totalJumpsLabel.color = FontColor.GREEN;
            _totalJumpsLabel.position = V(center.X - 8, center.Y);
            _totalJumpsLabel.parent = this;

            var slash = new TextLabel(AppFont.LOC_FONT_30, this) {text = "/", hAlignment = HAlign.CENTER, position = center};

            _maxJumpsLabel = new TextLabel(AppFont.LOC_FONT_30);
            _maxJumpsLabel.hAlignment = HAlign.LEFT;
            _maxJumpsLabel.position = V(center.X + 8, center.Y);
            _maxJumpsLabel.parent = this;
        }

        /// <summary>
        /// Frame 1 of the background and icon sprites is used as their fail look, together with a
        /// red total.
        /// </summary>
        public void setFailState()
        {
            _totalJumpsLabel.color = FontColor.RED;
            _back.currentFrame = 1;
            _jumpBonusIcon.currentFrame = 1;
            _isFailState = true;
        }

        public void showJumpEffect()
        {
            // Earlier tweens are cleared first so that repeated calls restart the pulse from the
            // current scale instead of stacking. Each pulse grows to 1.2 over 300 ms and returns
            // to 1 over another 300 ms.
            TweenUtil.removeSelfTweens(_jumpBonusIcon);
            TweenUtil.tweenSelf(_jumpBonusIcon, 300).add(SCALE_XY, 1.2f).tween(300).add(SCALE_XY, 1f);
        }

        public int totalJumps
        {
            get
            {
                return _totalJumps;
            }
            set
            {
                _totalJumps = value;
                validate();
            }
        }

        public int maxJumps
        {
            get
            {
                return _maxJumps;
            }
            set
            {
                _maxJumps = value;
                validate();
            }
        }

        /// <summary>
        /// Both setters call this, so each change rewrites both labels; the object initializer in
        /// the formula control therefore updates them twice.
        /// </summary>
        private void validate()
        {
            _totalJumpsLabel.text = _totalJumps.ToString();
            _maxJumpsLabel.text = _maxJumps.ToString();
        }

        public bool isFailState
        {
            get { return _isFailState; }
        }
    }
}
