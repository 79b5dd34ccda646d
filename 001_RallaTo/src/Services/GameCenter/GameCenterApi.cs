/*
 * Wraps a platform game-services implementation behind static calls. connect only asks the
 * instance to connect, and the connected flag changes only through the isConnected setter, which
 * raises connectEvent or disconnectEvent. Score, achievement and display calls are forwarded only
 * while connected with an instance set, and are otherwise logged at debug level. isDisabled and
 * showDisabledAlert need only the instance.
 */
using System;
using System.Collections.Generic;
using RallaTo.Common.Logging;
using RallaTo.Common.Utils;

namespace RallaTo.Services.GameCenter
{
	public class GameCenterApi
	{
		private static readonly Logger _logger = Logger.create<GameCenterApi>();

		private static bool _isConnected = false;
		public static event Action connectEvent;
		public static event Action disconnectEvent;
		
		private static IGameCenterApi _instance;

		public static void setInstance(IGameCenterApi instance)
		{
			_instance = instance;
		}

		public static void connect()
		{
			_logger.info("connecting...");
			// The else branch runs both when already connected and when no instance is set,
			// logging "already connected" in either case.
			if (!isConnected && _instance != null)
			{
				_instance.connect();
			}
			else
			{
				_logger.info("already connected");
			} 
		}

		public static void saveScore(string leaderboardId, int score)
		{
			_logger.debugFormat("save: {0} {1}", leaderboardId, score);
			if(isConnected && _instance != null)
			{
				_instance.saveScore(leaderboardId, score);
			} else {
				logDisconnected();
			}
		}

		public static void saveAchievement(string achievementId, int percentCompleted)
		{
			_logger.debugFormat("saveAchievement: {0}, {1}", achievementId, percentCompleted);
			if(isConnected && _instance != null)
			{
				_instance.awardAchievement(achievementId, percentCompleted);
			} else {
				logDisconnected();
			}
		}

		public static void showAchievements()
		{
			_logger.infoFormat("showAchievements");
			if(isConnected && _instance != null)
			{
				_instance.showAchievementsLeaderBoard();
			} else {
				logDisconnected();
			}

		}

		public static void showLeaderBoard()
		{
			_logger.infoFormat("showLeaderBoard");
			if(isConnected && _instance != null)
			{
				_instance.showLeaderBoard();
			} else {
				logDisconnected();
			}
		}

		public static void loadAchievements(Action<Dictionary<string, double>> onComplete)
		{
			_logger.infoFormat("loadAchievements");
			if(isConnected && _instance != null)
			{
				_instance.loadAchievements(onComplete);
			} else {
				logDisconnected();
			}
		}

		public static bool isDisabled
		{
			get
			{
				// Reports false when no instance has been set.
				return _instance != null && _instance.isDisabled;
			}
		}

		public static void showDisabledAlert()
		{
			_logger.infoFormat("showDisabledAlert");
			if(_instance != null)
			{
				_instance.showDisabledAlert();
			}
		}

		public static bool isConnected
		{
			get { return _isConnected; }
			set
			{
				// Events fire only on an actual change, so setting the same value twice raises
				// nothing the second time.
				if (_isConnected != value)
				{
					_isConnected = value;

					_logger.infoFormat("connected: {0}", _isConnected);
					if (_isConnected) connectEvent.dispatch();
					else disconnectEvent.dispatch();
				}
			}
		}
	
		private static void logDisconnected()
		{
			_logger.debug("GameCenter is disconnected");
		}


	}
}
