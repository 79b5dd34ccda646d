/*
 * Provides an in-game cheat panel of buttons and hotkeys for navigation, purchase and progress
 * edits, level completion and physics debugging, built on the CheatsController base. The single
 * instance exists only when initialize finds cheats allowed by config or build type. Its
 * constructor hooks location creation and purchase-data events, so the panel is rebuilt when
 * purchase data arrives and debug toggles are re-applied to each new location. populateCheats
 * picks buttons by the screen showing at rebuild time, so screen-specific entries appear only
 * after a refresh on that screen.
 */
using RallaTo.Common.Utils;
using RallaTo.Display;
using RallaTo.Engine.Core;
using RallaTo.Engine.Resources;
using RallaTo.Platforms;
using RallaTo.Profiler;
using RallaTo.Projects.Debug;
using RallaTo.Services.AppPurchases;
using RallaTo.UserInterface;
using RallaTo.UserInterface.Controls;
using Lightomania.Data;
using Lightomania.Debug.FarseerPhysics;
using Lightomania.Location;
using Lightomania.Location.Actions;
using Lightomania.Services;
using Lightomania.UserInterface.Debug;
using Lightomania.UserInterface.Screens;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using System;

namespace Lightomania.Debug {
    internal class AppCheats : CheatsController {
        
        /// <summary>
        /// Overlay attached to the screen while physics debug draw is on; disableDebugDraw detaches
        /// it and resets it to null.
        /// </summary>
        private DebugPhysicsSprite _debugPhysicsSprite;
        /// <summary>
        /// Created once and reused: toggling drag-bodies attaches and detaches this same controller
        /// rather than building a new one.
        /// </summary>
        private PhysicsDebugController _physicsDebugController;
        /// <summary>
        /// Toggle states outlive locations; onLocationCreated reads them to re-attach the overlay
        /// and controller.
        /// </summary>
        private bool _debugDrawEnabled;
        private bool _dragBodiesEnabled;

        private AppCheats() {
            _physicsDebugController = new PhysicsDebugController();
            // Location lifecycle hooks let the debug toggles carry over to each newly created
            // location.
            GameLocation.locationCreateEvent += onLocationCreated;
            GameLocation.locationDisposeEvent += onLocationDisposed;
            startPos = new Vector2(0, 0);
            // Rebuilding on purchase data keeps the bought-flag labels and purchase-dependent
            // buttons in step with the latest data.
            PurchasesService.dataReceivedEvent += refreshCheats;
        }
        
        /// <summary>
        /// Stays null unless initialize decided cheats are allowed, so callers must check it before
        /// use.
        /// </summary>
        public static AppCheats instance { get; private set;}

        public static void initialize() {
            // Cheats are allowed by the game config flag, or by a debug or undefined build
            // configuration regardless of that flag.
            if (app.gameConfig.cheatsEnabled || app.buildConfig == BuildConfig.CFG_DEBUG || app.buildConfig == BuildConfig.UNDEFINED) {
                instance = new AppCheats();
            }
        }

        private void onLocationDisposed() {
        }

        /// <summary>
        /// The overlay and drag controller were attached to the previous location's screen and
        /// engine, so each enabled toggle is attached again here.
        /// </summary>
        private void onLocationCreated() {
            if (_debugDrawEnabled) {
                enableDebugDraw();
            }
            if (_dragBodiesEnabled) {
                loc.engine.addComponent(_physicsDebugController);
            }
        }

        /// <summary>
        /// Public wrapper that rebuilds the whole panel through refreshCheats.
        /// </summary>
        public void refreshCheatsOverride() {
            refreshCheats();
        }

        /// <summary>
        /// Runs on every refresh; labels that embed state, such as the bought flags, are captured
        /// as text at build time and show the value from the last refresh, not a live one.
        /// </summary>
        protected override void populateCheats() {
            addHotKey("exitApp", Keys.Escape, app.exit);
            // The info line doubles as a button that toggles the panel, and its font is halved to
            // keep it small.
            string infoStr = String.Format("build: {0}, highdef: {1}", VersionInfo.buildNumber, ResourceManager.useHighDefTextures);
            TextLabel infoLbl = addButton(infoStr, toggleCheats, false).label;
            infoLbl.fontScale *= 0.5f;
            addButton("=> main menu", () => Navigation.gotoMainMenu(false, Navigation.Transitions.NONE), Keys.M);
            addButton("=> intro", () => Navigation.gotoIntro(Navigation.Transitions.LOADING), true);
            addButton("=> level map debug", () => Navigation.gotoLevelMapDebug(Navigation.Transitions.NONE), Keys.L);
            addButton("=> level map ", () => Navigation.gotoLevelMap(app.data.packNum, Navigation.Transitions.NONE), Keys.K);
            addButton("=> pack complete", () => Navigation.gotoPackComplete(Navigation.Transitions.LOADING), Keys.P);
            addButton("=> show notification", () => app.notificationController.showNotification("asfas sd d d d d ddfdvdvdvd dgdvdvdvd dvgdvdvdvgdvsdav"), true);
            if(app.gameConfig.tutorialShopEnabled)
                addButton("=> tutorial shop ", () => Navigation.gotoTutorialShop(Navigation.Transitions.NONE, null), true);
            addButton("=> select pack", () => Navigation.gotoPackMap(Navigation.Transitions.NONE), Keys.L);
            if (app.gameConfig.gameCenterEnabled) {
                addButton("=> complete random achievement", () => app.data.achievements.completeRandomAchievement(), true);
            }
            // Offered only while the movies flag is off; the toggle further down flips it either
            // way.
            if (!app.data.haveAllMovies) {
                addButton("enable tutorial", () => { app.data.haveAllMovies = true; app.saveNow(); }, Keys.T);
            }
            if(app.gameConfig.consumeProductsEnabled) {
                // Clears the local flag and consumes the store product so the movie bundle can be
                // bought again; saving persists the cleared flag.
                addButton("consume tutorial pack", () => { app.data.haveAllMovies = false; AppPurchasesApi.consumeProduct(StuffData.MOVIES_ALL.productId); app.saveNow(); }, true);
            }
            if (app.gameConfig.consumeProductsEnabled) {
                addButton("consume all levels bought", () => 
                    { app.data.allLevelsBought = false; AppPurchasesApi.consumeProduct(StuffData.ALL_LEVELS.productId); app.saveNow();
                }, true);
            }
            addButton("change all walkthrough bought = " + app.data.haveAllMovies, () => { app.data.haveAllMovies = !app.data.haveAllMovies; app.saveNow(); }, true);
            // Compares against the Windows Phone config, so this toggle appears only under that
            // configuration.
            if (app.gameConfig == GameConfig.WINDOWS_PHONE) {
                addButton("change all levels bought = " + app.data.allLevelsBought, () => { app.data.allLevelsBought = !app.data.allLevelsBought; app.saveNow(); }, true);
            }
            // Adds to userWings, saves, then checks whether the new total unlocks a pack.
            addButton("+ 10 wings", () => {
                app.data.userWings += 10;
                app.saveNow();
                checkPackUnlock();
            }, Keys.W);

            // Level-play cheats act on the running location and are added only when the panel is
            // built on the location screen; elsewhere a full reset is offered instead.
            if (UI.currentScreen is LocationScreen) {
                addButton("=> play (restart)", restartLevel, Keys.R);
                addButton("=> next Level", () => Navigation.gotoNextLevel(Navigation.Transitions.NONE), Keys.N);
                addButton("=> rec level", recLevel, true);
                addButton("=> debug physics draw", switchDebugDrawPhysics, Keys.D);
                addButton("=> drag bodies", switchPhysicsDebugController, Keys.F);
                addButton("=> test leaks", MemoryLeakController.collectAndTest, Keys.X);
                addButton("complete level ", () => LevelCompleteAction.execute(), true);
                addButton("complete level vs Wings", completeLevelWithWing, true);
                addHotKey("noActivityDispatch", Keys.A, dispatchNoActivity);
                addButton("enable profiling", enableProfiling, true);
            } else {
                addButton("app_data: reset all", resetGameState, true);
            }
            // Progress cheats for the current pack are offered only on the level select screen.
            if (UI.currentScreen is LevelSelectScreen) {
                addButton("unlock levels", unlockAllLevels, true);
                addButton("complete All -1 level", completeAllLevels, true);
                addButton("completeAll ws Wings", completeAllLevelsWithWings, true);
            }
            if (UI.currentScreen is PackSelectScreen) {
                addButton("unlock packs", unlockPacks, true);
            }
            if (UI.currentScreen is MovieShopScreen) {
                addButton("sendTestPurchaseEvent", () => { sendTestPurchaseEvent(); }, true);
            }
            addButton("debug: show log", () => UI.showDialog(new LogDialog(), Vector2.Zero), true);
            addButton("=> throw eception ", throwException, true);

            addHotKey("deviceType: ipad", Keys.F1, () => app.debug.changeDeviceType(DeviceType.IPAD));
            addHotKey("deviceType: iphone4", Keys.F2, () => app.debug.changeDeviceType(DeviceType.IPHONE4));
            addHotKey("deviceType: iphone5", Keys.F3, () => app.debug.changeDeviceType(DeviceType.IPHONE5));
            addHotKey("deviceType: next", Keys.F8, () => app.debug.setNextDeviceType());
            addHotKey("deviceType: prev", Keys.F7, () => app.debug.setPrevDeviceType());
            // F12 toggles the panel, like the info-line button; the empty label gives it no
            // visible text.
            addHotKey("", Keys.F12, toggleCheats);
        }

        /// <summary>
        /// Sets the flash count to 3 and the jump total to 0 before running the level-complete
        /// action, so completion is processed with those values.
        /// </summary>
        private void completeLevelWithWing() {
            loc.flashCount = 3;
            loc.levelData.totalJumps = 0;
            LevelCompleteAction.execute();
        }

        private void sendTestPurchaseEvent() {
            app.analytics.logPurchase(StuffData.MOVIES_ALL);
        }

        /// <summary>
        /// Guarded so repeated presses don't create a second profiler; the update interval is set
        /// before the instance is created.
        /// </summary>
        private void enableProfiling() {
            if (!ActionProfiler.isActive) {
                ActionProfiler.updateInterval = 60;
                ActionProfiler.createInstance();
            }
        }

        private void throwException() {
            throw new Exception("test exception from cheats");
        }

        /// <summary>
        /// Unlocks every pack and its first level (levels are numbered from 1), then reopens the
        /// pack map so the change is shown.
        /// </summary>
        private void unlockPacks() {
            for (int i = 0; i < PackList.packList.Count; i++) {
                PackList.getPackByNum(i).isUnlocked = true;
                PackList.getPackByNum(i).graphicsInSelectScreenLocked = false;
                PackList.getPackByNum(i).getLevelData(1).locked = false;
            }
            Navigation.gotoPackMap(Navigation.Transitions.NONE);
        }

        /// <summary>
        /// Unlocks every level of the current pack only, then reloads its level map.
        /// </summary>
        private void unlockAllLevels() {
            PackData pack = PackList.getPackByNum(app.data.packNum);
            foreach (LevelData level in pack.levelsData) {
                level.locked = false;
            }
            Navigation.gotoLevelMap(app.data.packNum, Navigation.Transitions.NONE);
        }

        /// <summary>
        /// Levels are 1-based: with levelsCount 10 the loop completes levels 1 to 9, and level 10
        /// is only unlocked, leaving one level to play.
        /// </summary>
        private void completeAllLevels() {
            PackData pack = PackList.getPackByNum(app.data.packNum);
            for (int i = 1; i < pack.levelsCount; i++) {
                LevelData level = pack.getLevelData(i);
                level.locked = false;
                level.completed = true;
            }
            LevelData lastLevel = pack.getLevelData(pack.levelsCount);
            lastLevel.locked = false;
            Navigation.gotoLevelMap(app.data.packNum, Navigation.Transitions.NONE);
            checkPackUnlock();
        }

        /// <summary>
        /// Completes every level of the current pack with the super bonus and 3 flashes, then runs
        /// the pack-unlock check.
        /// </summary>
        private void completeAllLevelsWithWings() {
            PackData pack = PackList.getPackByNum(app.data.packNum);
            foreach (LevelData level in pack.levelsData) {
                level.locked = false;
                level.completed = true;
                level.superBonusCollected = true;
                level.flashesCollected = 3;
            }
            LevelData lastLevel = pack.getLevelData(pack.levelsCount);
            lastLevel.locked = false;
            Navigation.gotoLevelMap(app.data.packNum, Navigation.Transitions.NONE);
            checkPackUnlock();
            }

        /// <summary>
        /// Unlocks at most one pack per call: the first in list order whose nonzero wing cost is
        /// covered by totalWings and which is neither unlocked nor marked coming soon. Example: 25
        /// wings with costs 0, 20 and 40 unlocks only the 20-cost pack; the 40-cost one stays
        /// locked on later calls until wings reach 40.
        /// </summary>
        private void checkPackUnlock() {
            int userWings = app.data.totalWings;
            for (int i = 0; i < PackList.packList.Count; i++) {
                PackData pack = PackList.getPackByNum(i);
                if (pack.wingsCost <= userWings && !pack.isUnlocked && !pack.comingSoon && pack.wingsCost != 0) {
                    // Records the pack for the unlock message, opens its first level and flags the
                    // message to be shown.
                    app.data.justUnlockedPack = pack;
                    pack.isUnlocked = true;
                    pack.getLevelData(1).locked = false;
                    pack.showUnlockMessage = true;
                    return;
                }
            }
        }

        private void resetGameState() {
            app.cheatsResetGame();
        }

        private void dispatchNoActivity() {
            loc.activityListener.forceDispatchEvent();
        }

        public void switchDebugDrawPhysics() {
            debugDrawEnabled = !debugDrawEnabled;
        }

        private static void goToBuyAllLevelScreen() {
            Navigation.gotoBuyAllLevelScreen(PackList.packList[0], Navigation.Transitions.NONE);
        }

        public void switchPhysicsDebugController() {
            dragBodiesEnabled = !dragBodiesEnabled;
        }

        public void restartLevel() {
            Navigation.replayLevel(Navigation.Transitions.NONE);
        }

        private void recLevel() {
            Navigation.recTutorial(app.data.packNum, app.data.levelNum, Navigation.Transitions.QUICK);
        }

        /// <summary>
        /// Creates a fresh overlay on whichever screen is current at the time of the call.
        /// </summary>
        private void enableDebugDraw() {
            _debugPhysicsSprite = new DebugPhysicsSprite();
            UI.currentScreen.addChild(_debugPhysicsSprite);
        }

        /// <summary>
        /// Does nothing when no overlay exists, so disabling twice is harmless.
        /// </summary>
        private void disableDebugDraw() {
            if (_debugPhysicsSprite != null) {
                _debugPhysicsSprite.detachFromContainer();
                _debugPhysicsSprite = null;
            }
        }

        /// <summary>
        /// Setting true creates and attaches a new overlay to the current screen; setting false
        /// detaches and drops it.
        /// </summary>
        public bool debugDrawEnabled {
            get { return _debugDrawEnabled; }
            set {
                _debugDrawEnabled = value;
                if (_debugDrawEnabled) {
                    enableDebugDraw();
                } else {
                    disableDebugDraw();
                }
            }
        }

        /// <summary>
        /// Detaches the shared controller when it reports initialized, then adds it to the current
        /// location's engine only when enabling, so every toggle goes through one controller
        /// instance.
        /// </summary>
        public bool dragBodiesEnabled {
            get { return _dragBodiesEnabled; }
            set {
                _dragBodiesEnabled = value;
                if (_physicsDebugController.isInitialized) {
                    _physicsDebugController.removeSelf();
                }
                if (_dragBodiesEnabled) {
                    loc.engine.addComponent(_physicsDebugController);
                }
            }
        }

        /// <summary>
        /// Read on each access, so cheats act on whichever location is live when they are pressed.
        /// </summary>
        static GameLocation loc {
            get { return GameLocation.instance; }
        }

        static Application app {
            get {
                return Application.instance;
            }
        }
    }
}
