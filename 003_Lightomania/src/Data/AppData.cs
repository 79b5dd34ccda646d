/*
 * Holds the player's runtime state: current pack and level, session counters, tip and dialog
 * flags, volumes, language, and the repositories and achievement controller built on construction.
 * Totals such as completed levels, flashes and wings are not stored but summed from PackList on
 * each read. Most setters act only when the value changes, then dispatch a change event and/or ask
 * Application.instance to save later. Sessions are counted from the platform activate and
 * deactivate events: a return after at least MINUTES_FOR_SESSION minutes counts as a new one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using RallaTo.Common.Data;
using RallaTo.Common.Utils;
using RallaTo.Engine.Resources;
using RallaTo.Platforms;
using RallaTo.Common.Logging;
using Lightomania.Data.Achievements;
using Lightomania.Data.Repository;
using Lightomania.Data.Localization;

namespace Lightomania.Data
{
	public class AppData
	{
		public const int MINUTES_FOR_SESSION = 10;
		public const int BONUS_FOR_FLASH = 50;
		public const int BONUS_FOR_JUMPS = 50;
		public const int BONUS_FOR_WING = 100;
		public const int TRIES_TO_SHOW_LASER_TIP = 3;
		public const int TRIES_TO_SHOW_MOVIE_BUTTON_TIP = 5;
		public const string DEFAULT_LANG = "en";
		public const float MENU_MUSIC_VOLUME = 1.0f;
		public const float GAME_MUSIC_VOLUME = 0.7f;

		private static readonly Logger _logger = Logger.create<Application>();
		////****events
		public event Action packChangeEvent;
		public event Action wingsCountChangeEvent;
		public event Action moviesChangeEvent;
		public event Action languageChangeEvent;
		public event Action sessionCountChangeEvent;

		public IEnumerable<XElement> physicsItems;
		public LevelData tempLevelData;
		//----------- data fields ---------------

		//level number in current pack
		private int _levelNum = 1;
		private int _packNum;
		private bool _allLevelsBought;
		public bool isDiscount;
		public bool gotoPackComplete;
		public bool gotoAllPacksComplete;
		private bool _haveAllMovies;
		private DateTime _lastPlayDate;
		public bool wasHelpInCompletedScreen;
		public bool walkthroughWatched;
		public decimal lastInstalledVersion;
		public DateTime firstSessionTime;
		public int messageWasShowedInLevel;

		public int triesInLevelForWingsTip;
		public int triesInLevel;
		public int levelsCompletedInFirstSession;
		public int wingsInFirstSession;
		public int tapsOnGameCenter;
		public int walkthroughInFirstSession;

		/// <summary>
		/// -1 means no language was picked; setPreferredLang honors only values of 0 or more.
		/// </summary>
		private int _userSelectedLang = -1;
		
		//do not want to see facebook share dialog at each flash, or level complete
		public double minutesFromLastSession;

		public double lastLevelJoinFaceebookDialog;
		public double lastPackJoinFaceebookDialog;
		public PackData justUnlockedPack;

		private double _musicVolumeMultiplier = 1.0;
		private double _effectsVolume = 1.0;

		private bool _showIntroInMainMenu = true;
		public bool showPlayTutorialMessage = true;
		public bool showJoinFacebookDialog = true;

		private int _sessionCount;
		public bool showRateThisAppAlert = true;
		public bool firstSession = true;
		public int lastPlayedLevel = 1;
		public int triesInLevelForLaserTip = 3;

		public  float defaultMusicVolume = 1f;
		////***** localization
		public LevelRepository levelRepo {get;private set;}
		public WalkthroughRepository walkthroughRepo {get;private set;}
		public AchievementsController achievements {get;private set;}
		public LocalizedMessages messages {get;private set;}
		public MessageBundle messageBundle {get;private set;}
		private string _appGUID;
		public Repository.AppConfig config;

		private int _userWings;

		/// <summary>
		/// Messages load first. resetPersistentData then builds fresh LevelData lists for every
		/// pack, after which config, physics items and repositories load. The platform hooks are
		/// attached last. AchievementsController reads Application.instance.gameConfig, so
		/// Application.instance must already exist.
		/// </summary>
		public AppData(){
			readMessages();
			resetPersistentData();
			config = readAppConfig();
			physicsItems = readPhysicsItems();
			levelRepo = LevelRepository.create();
			walkthroughRepo = new WalkthroughRepository();
			achievements = new AchievementsController();
			AppPlatform.appActivateEvent+=onAppActivated;
			AppPlatform.appDeactivateEvent += onAppDeactivated;
		}

		/// <summary>
		/// Integer division: a time of 12000 gives 2500, and a time of 0 throws
		/// DivideByZeroException.
		/// </summary>
		public static int getTimePoints(int time){
			var val = 30000000/time;
			return val;
		}

		private DateTime _deactivateTime;
		/// <summary>
		/// _deactivateTime starts as DateTime.MinValue, so the first activation counts as a session
		/// without touching lastPlayDate. Example: deactivated at 12:00 and activated at 12:15
		/// gives 15 minutes, which is at least 10, so lastPlayDate becomes 12:00 and sessionCount
		/// rises by one. A 5-minute gap changes nothing.
		/// </summary>
		private void onAppActivated(){
			var now = DateTime.Now;
			var diff = now.Subtract(_deactivateTime);
			var diffMinutes = diff.TotalMinutes;
			if(diffMinutes>=MINUTES_FOR_SESSION){
				if(_deactivateTime!=DateTime.MinValue){
					lastPlayDate = _deactivateTime;
				}
				sessionCount++;  
			}
		}

		/// <summary>
		/// Stamps the time onAppActivated measures from, then saves at once through saveNow.
		/// </summary>
		private void onAppDeactivated(){
			_deactivateTime = DateTime.Now;
			app.saveNow();
		}

		/// <summary>
		/// Runs from the sessionCount setter. When the count becomes 2, the current totals are kept
		/// as the first-session figures.
		/// </summary>
		private void checkSessionChangeData(){
			if(sessionCount==2){
				levelsCompletedInFirstSession = totalCompletedLevels;
				wingsInFirstSession = totalWings;
				walkthroughInFirstSession = totalMovieWatchCount;
			}
		}

		///******************************  reading ********

		//reset user data
		public void resetPersistentData(){
			// Replaces each pack's level list with LevelData numbered 1 to levelsCount, then
			// resets navigation, tip and session fields. Fields are written directly, so no events
			// fire and no save is requested. Volumes, language, userWings, allLevelsBought and
			// achievements are left as they are.
			foreach (var pack in PackList.packList) {
				pack.levelsData = new List<LevelData>();
				for(var i=0;i<pack.levelsCount;i++){
					pack.levelsData.Add(new LevelData{levelNum=i+1});
				}
			}
			_packNum = 0;
			_levelNum = 1;
			isDiscount = false;
			gotoPackComplete = false;
			_showIntroInMainMenu = true;
			_lastPlayDate = DateTime.UtcNow;
			wasHelpInCompletedScreen = false;
			showPlayTutorialMessage = true;
			walkthroughWatched = false;
			firstSession = true;
			firstSessionTime = DateTime.UtcNow;
			lastPlayedLevel = 1;

			triesInLevelForWingsTip = 0;
			triesInLevel = 0;
			levelsCompletedInFirstSession = 0;
			wingsInFirstSession = 0;
			tapsOnGameCenter = 0;
			walkthroughInFirstSession = 0;
			minutesFromLastSession = 0;
			_sessionCount = 0;
		}

		/// <summary>
		/// Reads the minutes since lastPlayDate before moving lastPlayDate to now; in the reverse
		/// order the result would be about zero.
		/// </summary>
		public void updateDate(){
			var now = DateTime.Now;
			var diff = now.Subtract(lastPlayDate);
			var diffMinutes = diff.TotalMinutes;
			minutesFromLastSession = diffMinutes;
			lastPlayDate = now;
		}

		private void readMessages(){
			var path     = ResourceManager.getFullPath("localization/messages.xml");
			var xml      = ResourceHelper.readXml (path);
			messageBundle    = new MessageBundle(xml);
			messages = new LocalizedMessages(messageBundle);
		}

		/// <summary>
		/// A stored user choice wins, then langId if the bundle offers it, otherwise language index
		/// 0. "uk" is rewritten to "ua" before the check.
		/// </summary>
		public void setPreferredLang(string langId){
			if(langId=="uk"){
				langId = "ua";
			}
			if(userSelectedLang>=0){
				messageBundle.langNum = userSelectedLang;
			}	else if( messageBundle.availableLangs.Contains(langId) ){
				messageBundle.langId = langId;
			} else{
				messageBundle.langNum = 0;
			}
		}

		public string appGUID{
			get{ return _appGUID; }
			set{
				if(_appGUID!=value){
					_appGUID = value;
					app.saveLater();
				}
			}
		}

		/// <summary>
		/// A change requests a save and fires languageChangeEvent; this setter itself does not
		/// change messageBundle.
		/// </summary>
		public int userSelectedLang{
			get { return _userSelectedLang; }
			set{
				if(_userSelectedLang!=value){
					_userSelectedLang = value;
					app.saveLater();
					EventUtil.dispatch(languageChangeEvent);
				}
			}
		}

		private IEnumerable<XElement> readPhysicsItems(){
			var path     = ResourceManager.getFullPath("levels/physics-items.xml");
			var potions = ResourceHelper.readXml(path);
			return potions.Root.Element("content").Elements("item");
		}

		private Repository.AppConfig readAppConfig(){
			var path     = ResourceManager.getFullPath("levels/app-config.xml");
			var potions = ResourceHelper.readXml(path);
			return new Repository.AppConfig(potions);
		}
		//--------------------- data ------------
		public int levelNum{
			get{ return _levelNum; }
			set{_levelNum = value;}
		}

		/// <summary>
		/// A real change resets lastPlayedLevel to 1 before packChangeEvent fires, so listeners see
		/// the reset level. Assigning the current pack keeps the level.
		/// </summary>
		public int packNum {
			get { return _packNum; }
			set {
				if (value!=_packNum) {
					_packNum = value;
					//reset user selected level
					lastPlayedLevel = 1;
					EventUtil.dispatch(packChangeEvent);
				}
			}
		}

		public bool showIntroInMainMenu {
			get { return _showIntroInMainMenu; }
			set {
				if (_showIntroInMainMenu!=value) {
					_showIntroInMainMenu = value;
					app.saveLater();
				}
			}
		}

		/// <summary>
		/// This and the totals below are summed over all packs on every read, with no caching.
		/// </summary>
		public int totalCompletedLevels {
			get {
				var val = 0;
				foreach (var data in PackList.packList) {
					val += PackList.totalCompletedLevels(data);
				}
				return val;
			}
		}

		public int totalScore {
			get {
				var val = 0;
				foreach (var data in PackList.packList) {
					val += PackList.totalScore(data);
				}
				return val;
			}
		}

		//for achivs
		public int totalFlashes {
			get {
				var val = 0;
				foreach (var data in PackList.packList) {
					val += PackList.totalFlashes(data);
				}
				return val;
			}
		}

		//for achivs
		public int totalTime {
			get {
				var val = 0;
				foreach (var data in PackList.packList) {
					val += PackList.totalTime(data);
				}
				return val;
			}
		}

		/// <summary>
		/// Adds userWings on top of the per-pack sum, so both count toward the wings achievements.
		/// </summary>
		public int totalWings {
			get {
				var val = 0;
				foreach (var data in PackList.packList) {
					val += PackList.totalWings(data);
				}
				return val + userWings;
			}
		}

		public int totalMovieWatchCount {
			get {
				var val = 0;
				foreach (var data in PackList.packList) {
					val += data.movieWatchCount;
				}
				return val;
			}
		}

		public int userWings {
			get { return _userWings; }
			set {
				if (_userWings!=value) {
					_userWings = value;
					EventUtil.dispatch(wingsCountChangeEvent);
				}
			}
		}

		public bool haveAllMovies {
			get { return _haveAllMovies; }
			set
			{
				// Logs on every assignment, but the event fires only on a change.
				_logger.info("HaveAllMovies: "+value+"  , oldValue: "+_haveAllMovies);
				if (_haveAllMovies!=value) {
					_haveAllMovies = value;
					EventUtil.dispatch(moviesChangeEvent);
				}
			}
		}

		public DateTime lastPlayDate {
			get { return _lastPlayDate; }
			set {
				if (_lastPlayDate!=value) {
					_lastPlayDate = value;
					app.saveLater();
				}
			}
		}

		/// <summary>
		/// firstSession is true only while the count is exactly 1, and reaching 1 stamps
		/// firstSessionTime. checkSessionChangeData runs before the event, so listeners at count 2
		/// already see the first-session figures.
		/// </summary>
		public int sessionCount {
			get { return _sessionCount; }
			set {
				if (_sessionCount!=value) {
					_sessionCount = value;
					firstSession = _sessionCount==1;
					if(firstSession){
						firstSessionTime = DateTime.Now;
					}
					checkSessionChangeData();
					EventUtil.dispatch(sessionCountChangeEvent);
					app.saveLater();
				}
			}
		}

		public double musicVolumeMultiplier {
			get { return _musicVolumeMultiplier; }
			set {
				if (_musicVolumeMultiplier!=value) {
					_musicVolumeMultiplier = value;
					// Effective volume is defaultMusicVolume times the multiplier; 1.0 and 0.5
					// give 0.5, applied as both the default and the current volume.
					app.music.defaultVolume = (float)(defaultMusicVolume * musicVolumeMultiplier);
					app.music.volume = app.music.defaultVolume;
					app.saveLater();
				}
			}
		}

		public double effectsVolume {
			get { return _effectsVolume; }
			set {
				if (_effectsVolume!=value) {
					_effectsVolume = value;
					app.sounds.volume = _effectsVolume;
					app.saveLater();
				}
			}
		}

		/// <summary>
		/// There is no change check: every assignment of true unlocks again, and false clears the
		/// flag without relocking.
		/// </summary>
		public bool allLevelsBought {
			get { return _allLevelsBought; }
			set
			{
				_allLevelsBought = value;
				if( _allLevelsBought){
					unlockFirstDefaultLockedLevel();
				}
			}
		}

		private void unlockFirstDefaultLockedLevel(){
			foreach (var item in PackList.packList) {
				PackList.unlockLevelsInPack(item,app.gameConfig.defaultUnlockedLevels+1);
			}
		}

		//************************** helpers
		private Application app{
			get{return Application.instance;}
		}
	}
}
