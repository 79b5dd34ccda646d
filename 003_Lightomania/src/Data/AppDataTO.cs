/*
 * Serializable snapshot of settings and progress. The constructor copies values out of
 * AppContext.appData and AppContext.app, and apply writes them back. Achievement progress travels
 * as a map from id to current value. apply restores values through AppData's setters, so it can
 * fire change events and request saves.
 */
using System;
using System.Collections.Generic;
using Lightomania.Data.Achievements;

using Lightomania.Abstracts;

namespace Lightomania.Data
{
    public class AppDataTO
    {
		public string appVersion;
        public string appGUID;
        public bool musicMuted;
        public bool effectsMuted;
        public int lastPack;
		public int sessionCount;
		public int tapsOnGameCenter;
		public int userSelectedLang;
		public double musicVolumeMultiplier;
		public double soundsVolume;
		public bool showRateThisAppAlert; 
		public bool showIntroInMainMenu;
		public DateTime lastPlayDate;
		public DateTime firstSessionTime;
		public bool wasHelpInCompletedScreen;
		public bool showPlayTutorialMessage;
		public bool showJoinFacebookDialog;
		public bool movieTutorialButtonWasPressed;
		/// <summary>
		/// Keys are achievement ids with spaces turned into underscores. The current ids have no
		/// spaces, so they round-trip unchanged and apply finds them.
		/// </summary>
		public Dictionary<string,int> achievements;

		public AppDataTO()
		{
			Application app = AppContext.app;
			var data = AppContext.appData;
			appVersion = "1.2.3";
			appGUID = data.appGUID;
			musicMuted = app.musicMuted;
			effectsMuted = app.effectsMuted;
			lastPack = data.packNum;
			sessionCount = data.sessionCount;
			tapsOnGameCenter = data.tapsOnGameCenter;
			userSelectedLang = data.userSelectedLang;
			musicVolumeMultiplier = data.musicVolumeMultiplier;
			soundsVolume = data.effectsVolume;
			showRateThisAppAlert = data.showRateThisAppAlert;
			showIntroInMainMenu = data.showIntroInMainMenu;
			wasHelpInCompletedScreen = data.wasHelpInCompletedScreen;
			showPlayTutorialMessage = data.showPlayTutorialMessage;
			showJoinFacebookDialog = data.showJoinFacebookDialog;
			movieTutorialButtonWasPressed = data.walkthroughWatched;
			lastPlayDate = data.lastPlayDate;
			firstSessionTime = data.firstSessionTime;
			achievements = new Dictionary<string, int>();
			foreach (var item in data.achievements.items) {
				achievements.Add(item.Key.Replace(" ","_"),item.Value.currentValue);
			}
		}
		

		public void apply(bool isAppUpdated)
		{
			Application app = AppContext.app;
			var data = AppContext.appData;
			data.appGUID = appGUID;
			app.musicMuted = musicMuted;
			app.effectsMuted = effectsMuted;
			// Goes through the setter: a different pack resets lastPlayedLevel to 1 and fires
			// packChangeEvent.
			data.packNum = lastPack;
			// A sessionCount of 1 stamps firstSessionTime with the current time, but the saved
			// firstSessionTime is assigned further down and overrides it.
			data.sessionCount = sessionCount;
			data.tapsOnGameCenter = tapsOnGameCenter;
			data.userSelectedLang = userSelectedLang;
			data.musicVolumeMultiplier = musicVolumeMultiplier;
			data.effectsVolume = soundsVolume;

			// update of the app occured (save persist showRateThisAppAlert)
			data.showRateThisAppAlert = 
				isAppUpdated == false ? 
					showRateThisAppAlert : 
					true;	// enable alert after app update

			data.showIntroInMainMenu = showIntroInMainMenu;
			data.wasHelpInCompletedScreen = wasHelpInCompletedScreen;
			data.showPlayTutorialMessage = showPlayTutorialMessage;
			data.showJoinFacebookDialog = showJoinFacebookDialog;
			data.walkthroughWatched = movieTutorialButtonWasPressed;
			data.lastPlayDate = lastPlayDate;
			data.firstSessionTime = firstSessionTime;
			// A null map is tolerated, and ids the controller does not know are skipped instead of
			// throwing.
			if (achievements != null) {
				foreach (var item in achievements) {
					AchievementData achiv;
					if (data.achievements.items.TryGetValue(item.Key, out achiv))
						achiv.currentValue =  item.Value;
				}
			}
		}
    }
}
