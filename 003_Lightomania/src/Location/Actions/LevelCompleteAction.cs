/*
 * Runs the end-of-level sequence after the goal is reached. execute adds the single pooled
 * instance to the location engine, onInitialize deactivates the location and caches the pack and
 * level records, and onUpdate waits out a fixed delay before acting. During play the action
 * unlocks the next level, may flag pack or all-packs completion, awards the super bonus and may
 * unlock one new pack, then fills a fresh temporary LevelData with the run's stats and opens the
 * level complete screen. In the tutorial modes it saves the recorded input or restarts the
 * tutorial instead, and cancel removes the instance while it is running.
 */
using System.Collections.Generic;
using RallaTo.Display;
using RallaTo.Engine.Core;
using Lightomania.Abstracts;
using Lightomania.Data;
using Lightomania.Location.Abstracts;
using Lightomania.Location.Elements;
using Lightomania.Location.Input;

namespace Lightomania.Location.Actions
{
    public class LevelCompleteAction : LocController
    {
        /// <summary>
        /// Gates doCompleteAction in onUpdate; the music fade below is timed separately and fires
        /// earlier.
        /// </summary>
        private DelayActivity _delay = new DelayActivity(2500);

        /// <summary>
        /// Converted to frames in onInitialize; once this much time passes, the music fades, but
        /// only during normal play.
        /// </summary>
        private const int MUSIC_DELAY_TIME = 2 * 1000;

        /// <summary>
        /// Frames left until the music fade; decremented every update, and acted on only on the
        /// update where it equals exactly 0, so the fade starts once.
        /// </summary>
        private int _musicDelayTime;

        private PackData _packData;

        private LevelData _levelData;

        private PackData _nextPackData;

        public LevelCompleteAction()
        {
        }


        public static void execute()
        {
            // The actors pool holds one shared instance, so the isInitialized check keeps a
            // repeated call from adding it to the engine twice.
            LevelCompleteAction actor = loc.actorsPool.levelCompleteAction;
            if (!actor.isInitialized)
            {
                loc.engine.addComponent(actor);
            }
        }


        public static void cancel()
        {
            LevelCompleteAction actor = loc.actorsPool.levelCompleteAction;
            if (actor.isInitialized)
            {
                loc.engine.removeComponent(actor);
            }
        }


        protected override void onInitialize()
        {
            isUpdatable = true;

            loc.deactivate();
            loc.goal();
            // The pack, level and next-pack records are looked up once here and reused by every
            // helper below.
            _packData = PackList.getPackByNum(loc.packNum);
            _levelData = PackList.getLevelDataByNum(loc.packNum, loc.levelNum);

            // May be null past the last pack; checkPackComplete treats null the same as an
            // unavailable or coming-soon pack.
            _nextPackData = PackList.getPackByNum(loc.packNum + 1);

            _musicDelayTime = Stage.timeToFrames(MUSIC_DELAY_TIME);
        }


        protected override void onUpdate()
        {
            _musicDelayTime--;
            if (_musicDelayTime == 0 && loc.behaviour == LocationBehaviour.GAME_PLAY)
            {
                app.music.fadeVolume(400);
            }
            if (_delay.complete)
            {
                // removeSelf runs before doCompleteAction, so the action is out of the engine
                // before the navigation call begins.
                removeSelf();
                doCompleteAction();
            }
        }


        private void doCompleteAction()
        {
            switch (loc.behaviour)
            {
                case LocationBehaviour.GAME_PLAY:
                    unlockNextLevel();
                    // checkPackComplete must run while this level is still unmarked, because it
                    // adds one for the current level; the completed flag is set only afterwards.
                    if (!_levelData.completed)
                    {
                        checkPackComplete();
                        app.analytics.logEvent("Not-passed level completed", "level",
                            loc.packNum + "_" + loc.levelNum);
                    }
                    else
                    {
                        app.analytics.logEvent("Passed-level completed", "level", loc.packNum + "_" + loc.levelNum);
                    }

                    _levelData.completed = true;

                    // Example: with maxJumps 5, a run of 4 jumps and 3 flashes earns the bonus,
                    // while 6 jumps or 2 flashes does not.
                    var superBonusConfigMet = loc.jumpsCount <= loc.levelConfig.maxJumps && loc.flashCount == 3;

                    // A fresh LevelData each time, so no values from an earlier completion carry
                    // over.
                    app.data.tempLevelData = new LevelData();

                    if (superBonusConfigMet)
                    {
                        app.data.tempLevelData.superBonusCollected = true;
                        // Read before the stored flag is set just below, so first-time collection
                        // is still detectable; checkPackUnlock reads the flag set here, so it must
                        // be called after.
                        if (!_levelData.superBonusCollected)
                        {
                            app.data.tempLevelData.superBonusWasCollectedFirstTime = true;
                        }
                        _levelData.superBonusCollected = true;
                        checkPackUnlock();
                    }

                    loc.flushLocationData();

                    appData.tempLevelData.flashesCollected = loc.flashCount;
                    appData.tempLevelData.totalJumps = loc.jumpsCount;
                    appData.tempLevelData.maxJumps = _levelData.maxJumps;
                    appData.tempLevelData.time = _levelData.time;
                    appData.triesInLevelForWingsTip = 0;

                    Navigation.gotoLevelComplete(Navigation.Transitions.QUICK);
                    appData.achievements.levelCompletedAction();
                    break;

                case LocationBehaviour.TUTORIAL_WRITE:
                    // In this mode the input wrapper must be a LocInputRecorder, otherwise the
                    // cast throws InvalidCastException.
                    LocInputRecorder recorder = (LocInputRecorder)loc.inputWrapper;
                    loc.walkthroughConfig.data = recorder.history;

                    app.data.walkthroughRepo.writeWalkthrough(PackList.patchVersionPackNum(loc.packNum, loc.levelNum), loc.levelNum,
                        loc.walkthroughConfig);
                    Navigation.replayLevel(Navigation.Transitions.NONE);
                    break;

                case LocationBehaviour.TUTORIAL_READ:
                    Navigation.playTutorial(appData.packNum, appData.levelNum, Navigation.Transitions.NONE);
                    break;
            }
        }


        private void unlockNextLevel()
        {
            // Levels are numbered from 1 to levelsCount, so equality marks the pack's last level,
            // which has no next level to unlock.
            bool lastLevelOfPack = (loc.levelNum == _packData.levelsCount);
            bool canBeLock = true;
            if (app.gameConfig.buyLevelsPurchaseEnabled && !appData.allLevelsBought)
            {
                // Example: with defaultUnlockedLevels 10, finishing level 9 unlocks level 10, but
                // finishing level 10 unlocks nothing until all levels are bought.
                canBeLock = loc.levelNum < app.gameConfig.defaultUnlockedLevels;
            }
            if (!lastLevelOfPack && canBeLock)
            {
                LevelData nextLevelData = _packData.getLevelData(_levelData.levelNum + 1);
                nextLevelData.locked = false;
                appData.lastPlayedLevel = (_levelData.levelNum + 1);
            }
        }


        private void checkPackComplete()
        {
            // Counted before this level is marked completed, which is why the pack-finished test
            // below adds one.
            int completedLevels = PackList.totalCompletedLevels(_packData);
            if (loc.levelNum == _packData.levelsCount)
            {
                // A missing, unavailable or coming-soon next pack means no further pack can be
                // played, so the all-packs flow is flagged instead.
                if (_nextPackData == null || !_nextPackData.available || _nextPackData.comingSoon)
                {
                    appData.gotoAllPacksComplete = true;
                }
                else
                {
                    appData.gotoPackComplete = true;
                }
            }

            // Example: in a 10-level pack with 9 levels already completed, this first completion
            // of the remaining level finishes the pack, whichever level it is.
            if (completedLevels + 1 == _packData.levelsCount)
            {
                if (_packData.packNum == 0)
                {
                    appData.showPlayTutorialMessage = false;
                }

                // report analytics
                app.analytics.logEvent(string.Format("Pack_completed {0}", loc.packNum), new Dictionary<string, string> {
                    { "wings", PackList.totalWings(_packData).ToString() },
                    { "movieWatchCount", _packData.movieWatchCount.ToString() }
                });
            }
        }


        private void checkPackUnlock()
        {
            int jetPower = appData.totalWings;
            // Packs are scanned in index order and the method returns after the first match, so at
            // most one pack unlocks per completion, and only on a first-time super bonus.
            for (int i = 0; i < PackList.packList.Count; i++)
            {
                PackData packData = PackList.getPackByNum(i);

                if (app.data.tempLevelData.superBonusWasCollectedFirstTime &&
                    packData.wingsCost <= jetPower &&
                    !packData.isUnlocked &&
                    !packData.comingSoon &&
                    packData.wingsCost != 0)
                {
                    appData.justUnlockedPack = packData;
                    packData.isUnlocked = true;
                    packData.getLevelData(1).locked = false;
                    packData.showUnlockMessage = true;
                    return;
                }
            }
        }

    }

}
