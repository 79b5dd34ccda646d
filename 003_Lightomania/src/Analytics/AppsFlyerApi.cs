/*
 * Keeps the keys given to initialize in one static instance that replaces any earlier one. Both
 * logEvent overloads only write the event to the log; until initialize runs, instance is null.
 */
using RallaTo.Common.Logging;

namespace Lightomania.Analytics {
	public class AppsFlyerApi {
		private static readonly Logger _logger = Logger.create<AppsFlyerApi>();

		public static AppsFlyerApi instance { get; private set; }

		public static void initialize(string devKey, string appKey) {
			instance = new AppsFlyerApi(devKey, appKey);
		}

		private readonly string _devKey;
		private readonly string _appKey;
		private readonly string _token;

		private AppsFlyerApi(string devKey, string appKey) {
			_devKey = devKey;
			_appKey = appKey;
			_token = _appKey + ";" + _devKey;
			_logger.infoFormat("initializing: {0}", _appKey);
		}

		public void logEvent(string value) {
			_logger.infoFormat("logEvent: {0}", value);
		}

		public void logEvent(string key, string value) {
			_logger.infoFormat("logEvent: {0}, {1}", key, value);
		}
	}
}
