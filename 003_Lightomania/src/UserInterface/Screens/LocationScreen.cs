/*
 * Runs one level screen. The constructor records the pack, level and behaviour mode. onAdd builds
 * the centred location container, creates the shared GameLocation, builds the buttons, pause panel
 * and formula control, then subscribes to engine and data events. The level starts deactivated, is
 * force-stepped before first display, and is activated only when a 500 ms self-tween ends. Pause
 * state lives in the GameLocation: togglePause flips it and applyPausePanel mirrors it in the UI.
 * onRemove undoes the listeners and tweens and disposes the shared location.
 */
using System;
using RallaTo.Engine.Core;
using RallaTo.Engine.Resources;
using RallaTo.Display;
using RallaTo.Motion;
using RallaTo.Display.Utils;
using Lightomania.Abstracts;
using Lightomania.Data;
using Lightomania.Bundles;
using Lightomania.Display;
using Lightomania.Display.Effects;
using Lightomania.Location;
using Lightomania.Location.Actions;
using Lightomania.Location.Controllers;
using Lightomania.UserInterface.Buttons;
using Lightomania.UserInterface.Controls;
using Lightomania.UserInterface.Dialogs;
using Microsoft.Xna.Framework;
using RallaTo.Common.Logging;

namespace Lightomania.UserInterface.Screens
{
    class LocationScreen : AppScreen
    {
        private readonly int _levelNum;
        private readonly int _packNum;
        /// <summary>
        /// Selects GAME_PLAY, TUTORIAL_READ or TUTORIAL_WRITE handling, which decides which buttons
        /// show, what the back button does and whether tries are counted.
        /// </summary>
        private readonly LocationBehaviour _behaviour;

        private static readonly Logger _logger = Logger.create<LocationScreen>();

        public LocationScreen(int packNum, int levelNum, LocationBehaviour behaviour)
        {
            defaultMusicVolume = 0.7f;
            _levelNum = levelNum;
            _behaviour = behaviour;
            _packNum = packNum;

            bundles = AppBundles.locationBundles;

            music = SoundRes.LOC_MUSIC_LIST;
        }

        private PausePanel _pausePanel;

        private DisplayContainer _dialogsContainer;
        private DisplayContainer _buttonsContainer;
        private LightomaniaIconButton _pauseButton;

        private DisplayContainer _pausePanelBackContainer;

        private DisplayContainer _locationContainer;

        private LightomaniaIconButton _replayLevelBtn;

        private LightomaniaIconButton _btnSkipTutorial;

        private TutorialMovieButton _tutorialMovieButton;

        private LocationFormulaControl _formulaControl;

        /// <summary>
        /// Reads the static instance on every access, so it is valid only between createInstance in
        /// construct and disposeInstance in onRemove.
        /// </summary>
        public GameLocation loc
        {
            get { return GameLocation.instance; }
        }

        /// <summary>
        /// Hooked to the engine pause event. It turns off location content and pauses location
        /// sounds, and onResume reverses both.
        /// </summary>
        void onPause(Engine sender)
        {
            loc.content.enabled = false;
            app.sounds.pauseLocSounds();
        }

        void onResume(Engine sender)
        {
            loc.content.enabled = true;
            app.sounds.resumeLocSounds();
        }

        /// <summary>
        /// Reads the state before switching, so PAUSED resumes and any other state pauses.
        /// applyPausePanel then reads the new state to update the UI.
        /// </summary>
        public void togglePause()
        {
            if (loc.gameState == GameState.PAUSED)
                loc.resume();
            else
                loc.pause();

            applyPausePanel();
        }

        void applyPausePanel()
        {
            if (loc.gameState == GameState.PAUSED)
            {
                _pausePanel.x = size.X;

                // Each pause adds the panel to the dialogs container again. construct adds that
                // container after the screen's other children.
                addDialog(_pausePanel);

                _pausePanel.show();

                // Hides the top buttons while paused. The pause button itself is passed to
                // PausePanel in construct.
                _buttonsContainer.visible = false;
            }
            else
            {
                _buttonsContainer.visible = true;

                _pausePanel.hide();
            }
        }

        public void addDialog(DisplayObject dialog)
        {
            // Needs construct to have run, because _dialogsContainer is created at its end.
            _dialogsContainer.addChild(dialog);
        }

        protected override void onAdd()
        {
            // Swaps in the location bundle's stage pixel, and onRemove restores the common
            // bundle's pixel.
            Stage.pixel = LocBundle.loc_pixel.frames[0];

            // Must come before addListeners and refresh, which use loc and the buttons it creates.
            construct();

            addListeners();
            refresh();

            // Entering the same level again in GAME_PLAY increments both counters, and entering a
            // different level resets them. E.g. coming from level 4 to level 5 sets 0, and two
            // replays give 2. Re-entering the same level in a tutorial mode leaves them unchanged.
            if (appData.lastPlayedLevel == _levelNum && _behaviour == LocationBehaviour.GAME_PLAY)
            {
                appData.triesInLevelForWingsTip++;
                appData.triesInLevel++;
            }
            else if(appData.lastPlayedLevel!=_levelNum)
            {
                appData.triesInLevelForWingsTip = 0;
                appData.triesInLevel = 0;
            }

            // Written after the comparison so the next entry compares against this level.
            appData.lastPlayedLevel = _levelNum;

            loc.showParticleEffect(LocParticles.lamp_reaction, loc.lamp.position, loc.foreLayer);

            // Screen input and the location stay off until the 500 ms tween calls
            // doLocationStartAction.
            enabled = false;

            loc.deactivate();

            SoundHelper.playShort(SoundRes.effect_electric, false);

            TweenUtil.tweenSelf(this, 500).onComplete(doLocationStartAction);

            // Advances the world once and the engine eight steps while the location is still
            // deactivated.
            loc.world.doForceStep();
            loc.engine.doStepsForce(8);

            // In tutorial playback, the location content is drawn through a sepia effect and a
            // full-screen movie overlay is played.
            if (_behaviour == LocationBehaviour.TUTORIAL_READ)
            {
                SoundHelper.playUi(SoundRes.start_tip, true);

                DrawOptions drawOptions = new DrawOptions();

                EffectBase sepia = new SepiaEffect(Stage.graphicsDevice, EffectsBundle.sepia);

                drawOptions.effect = sepia;

                loc.content.drawOptions = drawOptions;

                // Performance level below 2 picks the lighter movie.
                MovieClipResource movie = app.performanceLevel.level < 2 ? LocBundle.movie_effect_low : LocBundle.movie_effect;
                MovieClip movie_effect = new MovieClip(movie);

                // Scales from the 768x1024 design size to the screen. E.g. a 1536x2048 screen
                // gives a scale of 2 on both axes.
                movie_effect.scaleX = size.X / 768;
                movie_effect.scaleY = size.Y / 1024;

                movie_effect.parent = this;

                AnimationUtil.play(movie_effect);
            }

            // True only for pack 0, level 5 while the walkthrough was never watched. It forces the
            // tip regardless of the try count.
            bool condition = !appData.walkthroughWatched && _levelNum == 5 && _packNum == 0;
            // Relies on refresh, run earlier in onAdd, having set the movie button's visibility.
            if (_behaviour == LocationBehaviour.GAME_PLAY && _tutorialMovieButton.visible)
            {
                // The tip appears once the counter reaches 5, e.g. on the fifth replay after first
                // entry. The tip counter then resets, while triesInLevel keeps counting.
                if (appData.triesInLevelForWingsTip >= 5 || condition)
                {
                    _tutorialMovieButton.showTipsMessage(condition);
                    appData.triesInLevelForWingsTip = 0;
                }
            }
        }

        /// <summary>
        /// Called when the start tween ends. At level 7 in GAME_PLAY it may also show the join
        /// dialog.
        /// </summary>
        void doLocationStartAction()
        {
            enabled = true;
            loc.activate();

            if (app.data.showJoinFacebookDialog && appData.levelNum == 7 && _behaviour == LocationBehaviour.GAME_PLAY)
            {
                // Remembering the last level and pack keeps the dialog from repeating on replays
                // of that same pair.
                if (appData.lastLevelJoinFaceebookDialog != appData.levelNum || appData.lastPackJoinFaceebookDialog != appData.packNum)
                {
                    appData.lastLevelJoinFaceebookDialog = appData.levelNum;
                    appData.lastPackJoinFaceebookDialog = appData.packNum;

                    // The engine is paused after the dialog is requested, and both callbacks lead
                    // back to loc.engine.resume.
                    Navigation.showJoinFacebookDialog(
                        tx,
                        loc.engine.resume
                    );

                    loc.engine.pause();
                }
            }
        }
        /// <summary>
        /// Its first callback clears the showJoinFacebookDialog flag, opens the page and resumes
        /// the engine. The second callback only resumes.
        /// </summary>
        private void tx()
        {
            Navigation.showCaptureDialog(
                () =>
                {
                    appData.showJoinFacebookDialog = false;
                    Navigation.gotoFaceBookPage();
                    loc.engine.resume();
                },
                loc.engine.resume,
                Navigation.Transitions.QUICK
            );
        }

        protected override void onRemove()
        {
            Stage.pixel = CommonBundle.pixel.frames[0];

            // Runs before disposeInstance, since removeListeners reads loc, which points at the
            // instance about to be disposed.
            removeListeners();

            TweenUtil.removeSelfTweens(this);

            if (_behaviour == LocationBehaviour.TUTORIAL_READ)
            {
                SoundHelper.fadeOutAndStop(SoundRes.start_tip, 400);
            }

            GameLocation.disposeInstance();

            // Detaches the skip button, which createButtons parents to the screen except on the
            // WINDOWS_PHONE config.
            _btnSkipTutorial.parent = null;

            app.sounds.stopLocSounds();
        }

        /// <summary>
        /// In GAME_PLAY it toggles pause only while ACTIVE or PAUSED, so GOAL and LOSE ignore it.
        /// TUTORIAL_READ exits the tutorial, and TUTORIAL_WRITE does nothing.
        /// </summary>
        protected override void onBackButton()
        {
            if (_behaviour == LocationBehaviour.GAME_PLAY)
            {
                if (loc.gameState == GameState.ACTIVE || loc.gameState == GameState.PAUSED)
                    togglePause();
            }
            else if (_behaviour == LocationBehaviour.TUTORIAL_READ)
            {
                exitFromTutorial();
            }
        }

        protected override void onMenuButton()
        {
            // Unlike the back button, this toggles pause in every behaviour and state.
            togglePause();
        }

        /// <summary>
        /// Each subscription here needs a matching removal in removeListeners, which onRemove
        /// calls.
        /// </summary>
        void addListeners()
        {
            loc.engine.pauseEvent += onPause;
            loc.engine.resumeEvent += onResume;
            loc.laserMissRouterEvent += showLaserTip;
            appData.moviesChangeEvent += refresh;

            loc.gameStateChangeEvent += onGameStateChange;
        }

        void removeListeners()
        {
            loc.engine.pauseEvent -= onPause;
            loc.engine.resumeEvent -= onResume;
            loc.laserMissRouterEvent -= showLaserTip;
            appData.moviesChangeEvent -= refresh;

            loc.gameStateChangeEvent -= onGameStateChange;
        }

        /// <summary>
        /// Disables screen input once the level is won or lost. Nothing in this screen re-enables
        /// it.
        /// </summary>
        void onGameStateChange()
        {
            if (loc.gameState == GameState.GOAL || loc.gameState == GameState.LOSE)
                enabled = false;
        }

        /// <summary>
        /// Also runs on moviesChangeEvent, so a change in owned movies updates the walkthrough
        /// button at once.
        /// </summary>
        void refresh()
        {
            LevelData levelData = PackList.getLevelDataByNum(_packNum, _levelNum);

            // With purchases on, the movie button shows in GAME_PLAY but stays locked unless all
            // movies are owned or the tutorial is free. With purchases off, it is hidden instead
            // of locked.
            if (app.gameConfig.purchasesEnabled)
            {
                _tutorialMovieButton.visible = _behaviour == LocationBehaviour.GAME_PLAY;
                _tutorialMovieButton.isLocked = !(appData.haveAllMovies || levelData.tutorialIsFree);
            }
            else
            {
                _tutorialMovieButton.visible = _behaviour == LocationBehaviour.GAME_PLAY && (appData.haveAllMovies || levelData.tutorialIsFree);
                _tutorialMovieButton.isLocked = false;
            }

            _pauseButton.visible = _behaviour == LocationBehaviour.GAME_PLAY;

            _replayLevelBtn.visible = _behaviour == LocationBehaviour.GAME_PLAY;

            _btnSkipTutorial.visible = _behaviour == LocationBehaviour.TUTORIAL_READ;
        }

        void construct()
        {
            _locationContainer = new DisplayContainer();

            addChild(_locationContainer);

            DisplayContainer levelContainer = new DisplayContainer();

            _locationContainer.addChild(levelContainer);

            // Centres the 768x1024 play area. E.g. an 800x1280 app gives an offset of (16, 128),
            // which GameLocation also receives as contentOffset.
            _locationContainer.position = new Vector2((AppContext.appSize.X - 768f) / 2, (AppContext.appSize.Y - 1024f) / 2);

            // The instance must exist before createButtons, which reads loc.walkthroughConfig.
            GameLocation.createInstance(_packNum, _levelNum, levelContainer, _behaviour);

            GameLocation.instance.contentOffset = _locationContainer.position;

            createButtons();

            // Uses the back container and pause button made in createButtons, so it must follow
            // that call.
            _pausePanel = new PausePanel(this.size, _pausePanelBackContainer, _pauseButton);

            if (_behaviour == LocationBehaviour.TUTORIAL_WRITE)
            {
                new RecIndicator(
                    this,
                    new Vector2(20f, 25f));
            }

            TextLabel levelNumberLabel = new TextLabel(this, AppFont.LOC_FONT_40);

            levelNumberLabel.text = messages.level + ": " + (_levelNum);
            levelNumberLabel.hAlignment = HAlign.CENTER;
            levelNumberLabel.vAlignment = VAlign.MIDDLE;

            _formulaControl = new LocationFormulaControl { parent = this };

            loc.engine.addComponent(new CharJumpBonusController(_formulaControl.jumpInfoPanel));

            levelNumberLabel.position = new Vector2(size.X * 0.5f, 30f);
            // Centred horizontally, shifted 60 px right, and placed 49 px above the bottom edge.
            _formulaControl.position = new Vector2(
                (size.X - _formulaControl.internalBounds.Width) * 0.5f + 60,
                size.Y - 49f);

            addChild(_dialogsContainer = new DisplayContainer());
        }

        /// <summary>
        /// Raised by laserMissRouterEvent. The tip text is looked up in the message bundle by the
        /// label's name.
        /// </summary>
        void showLaserTip()
        {
            Laser_tip tip = new Laser_tip();
            tip.size = new Vector2(580, 220);
            tip.txtLaserTip.text = app.data.messageBundle.getMessage(tip.txtLaserTip.name);

            _formulaControl.setTipsContent(tip);
        }

        void createButtons()
        {
            addChild(_buttonsContainer = new DisplayContainer());

            addChild(_pausePanelBackContainer = new DisplayContainer());

            _pauseButton = new LightomaniaIconButton(LocBundle.loc_button_back, LocBundle.loc_icon_pause);
            _pauseButton.clickAction = () => { togglePause(); };
            _pauseButton.scaleXY = LocConstants.UI_BUTTONS_SCALE;
            _pauseButton.parent = this;
            // Pinned to the top-right corner. The hit area reaches 20 px left and up, and 40 px
            // past the right and bottom edges.
            _pauseButton.position = V(size.X - LocBundle.loc_button_back.width * LocConstants.UI_BUTTONS_SCALE, 0);
            _pauseButton.hitArea = new Rectangle(-20, -20, (int)(LocBundle.loc_button_back.width * LocConstants.UI_BUTTONS_SCALE) + 60, (int)(LocBundle.loc_button_back.height * LocConstants.UI_BUTTONS_SCALE) + 60);
            _replayLevelBtn = new LightomaniaIconButton(LocBundle.loc_button_back, LocBundle.loc_icon_reset);
            // Disables the screen and location before navigating, so no input reaches the level
            // during the transition.
            _replayLevelBtn.clickAction = () => { this.enabled = false; this.loc.deactivate(); Navigation.replayLevel(Navigation.Transitions.QUICK); };
            _replayLevelBtn.scaleXY = LocConstants.UI_BUTTONS_SCALE;

            _tutorialMovieButton = new TutorialMovieButton(loc.walkthroughConfig);
            _tutorialMovieButton.parent = this;
            _tutorialMovieButton.position = V(LocBundle.loc_button_walkthrough.width * 0.25f, LocBundle.loc_button_walkthrough.width * 0.25f);

            // The click handler is attached only when a walkthrough is configured.
            if (!loc.walkthroughConfig.isEmpty)
                _tutorialMovieButton.clickAction += onTutorialButtonClick;

            float offsetX = 0f;
            // Lays buttons out left to right with a 1 px gap. With only the replay button, it sits
            // at x 0.
            foreach (DisplayObject @object in new[] { _replayLevelBtn })
            {
                @object.x = offsetX;
                @object.parent = _buttonsContainer;

                offsetX += 1f + @object.width;
            }

            _btnSkipTutorial = new LightomaniaIconButton(LocBundle.loc_button_back, LocBundle.loc_icon_skip);
            _btnSkipTutorial.clickAction = exitFromTutorial;
            _btnSkipTutorial.scaleXY = LocConstants.UI_BUTTONS_SCALE;
            _btnSkipTutorial.position = V(
                size.X - LocBundle.loc_button_back.width * LocConstants.UI_BUTTONS_SCALE,
                size.Y - LocBundle.loc_button_back.height * LocConstants.UI_BUTTONS_SCALE);

            if (gameConfig != GameConfig.WINDOWS_PHONE)
            {
                _btnSkipTutorial.parent = this;
            }

            // Places the button row to the left of the pause button, leaving a 1 px gap.
            _buttonsContainer.position = V(
                size.X - _buttonsContainer.width - _pauseButton.width * LocConstants.UI_BUTTONS_SCALE - 1f,
                0);
        }

        /// <summary>
        /// Clearing the click action first makes repeated taps do nothing. Pending complete and
        /// fail actions are cancelled before the level restarts with no transition.
        /// </summary>
        void exitFromTutorial()
        {
            _btnSkipTutorial.clickAction = null;
            enabled = false;
            this.loc.deactivate();
            LevelCompleteAction.cancel();
            LevelFailAction.cancel();
            Navigation.replayLevel(Navigation.Transitions.NONE);
        }

        /// <summary>
        /// Rechecks ownership at click time. Owners get a confirmation dialog and others go to the
        /// tutorial shop.
        /// </summary>
        void onTutorialButtonClick()
        {
            LevelData levelData = PackList.getLevelDataByNum(_packNum, _levelNum);
            if (appData.haveAllMovies || levelData.tutorialIsFree)
            {
                Navigation.showConfirmationDialog(
                    messages.movieTips, messages.movieTipsDialogMsg,
                    onConfirmMoviePlay, onCancelMoviesPlay,
                    transition: Navigation.Transitions.QUICK);
            }
            else
            {
                Navigation.gotoTutorialShop(Navigation.Transitions.QUICK, this);
            }
        }

        void onCancelMoviesPlay()
        {
            loc.engine.resume();
        }

        /// <summary>
        /// Marks the walkthrough watched, which turns off the pack 0 level 5 tip. It counts the
        /// view on both pack and level, and resets the tip counter. Navigation uses appData's pack
        /// and level, not this screen's fields.
        /// </summary>
        void onConfirmMoviePlay()
        {
            appData.walkthroughWatched = true;

            PackData pack = PackList.getPackByNum(_packNum);
            pack.movieWatchCount++;
            LevelData level = pack.getLevelData(_levelNum);
            level.movieWatchCount++;

            appData.triesInLevelForWingsTip = 0;

            Navigation.playTutorial(appData.packNum, appData.levelNum, transition : Navigation.Transitions.NONE);
            appData.achievements.useTV();
        }
    }
}
