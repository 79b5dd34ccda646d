/*
 * Static entry point for local notifications. Each call is logged and then forwarded to the
 * Android implementation, which the static constructor creates once. The calls are skipped while
 * no implementation exists.
 */
using System;
using RallaTo.Common.Logging;


namespace RallaTo.Services.LocalNotifications
{

	public class LocalNotificationApi
	{
		private static readonly Logger _logger;
		private static readonly ILocalNotificationApi _instance;


		static LocalNotificationApi()
		{
			_logger = Logger.create<LocalNotificationApi>();
			_instance = new And.LocalNotificationApiAndroid();
		}


		public LocalNotificationApi()
		{}


		// badgeNum -> ios only
		public static void schedule(int id, string text, DateTime date, int badgeNum = -1) 
		{
			_logger.infoFormat("schedule: {0}, {1}: {2}", date.ToString(), id, text);
			if (_instance != null)
			{
				_instance.schedule(id, text, date, badgeNum);
			}
		}


		public static void remove(int id)
		{
			_logger.infoFormat("remove: {0}", id);
			if (_instance != null)
			{
				_instance.remove(id);
			}
		}


		public static void removeAll()
		{
			_logger.info("removeAll");
			if (_instance != null)
			{
				_instance.removeAll();
			}
		}
	}
}
