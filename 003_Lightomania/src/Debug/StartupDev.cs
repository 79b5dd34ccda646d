/*
 * Developer startup command. It hides log messages below error level and fills the shared app data
 * with pack 0, level 7 and a made-up level result: 3 flashes, 1 of 3 jumps, time 1, super bonus
 * collected. It then opens the main menu with no transition.
 */
using RallaTo.Engine.Resources;
using RallaTo.Motion;
using RallaTo.Motion.Easing;
using System;
using Lightomania.Abstracts;
using RallaTo.Common.Logging;

namespace Lightomania.Debug {
	public class StartupDev : AppCommand {
		public static Action developerCustomAction;

		public StartupDev() {
			Logger.defaultLevel = LogLevel.ERROR;
		}

		override public void execute() {
			AppContext.appData.packNum = 0;
			AppContext.appData.levelNum = 7;
			AppContext.appData.tempLevelData = new Lightomania.Data.LevelData();
			AppContext.appData.tempLevelData.flashesCollected = 3;
			AppContext.appData.tempLevelData.totalJumps = 1;
			AppContext.appData.tempLevelData.maxJumps = 3;
			AppContext.appData.tempLevelData.time = 1;
			AppContext.appData.tempLevelData.superBonusCollected = true;
			Navigation.gotoMainMenu(false, Navigation.Transitions.NONE);
		}

	}
}
