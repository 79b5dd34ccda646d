/*
 * Builds and stores error reports for the app. getErrorText joins a system summary (build, device
 * and Android OS version fields) with the exception's message, stack trace and an optional app
 * log. writeLogFile saves text under "logs/" through the persistence provider and logs the file
 * name. handleGlobalError passes an exception to globalAction when one is set and otherwise throws
 * it.
 */
using System;
using RallaTo.Common.Logging;
using RallaTo.Common.Utils;
using RallaTo.Platforms;
using Android.OS;

namespace RallaTo.Projects.Debug
{
	public class ErrorHandler
	{
		private static readonly Logger _logger = Logger.create<ErrorHandler>();

		public static Action<Exception> globalAction;

		public ErrorHandler()
		{
		}

		public static void handleGlobalError(Exception e)
		{
			// With no globalAction assigned, the exception is thrown to the caller instead.
			if (globalAction != null) globalAction(e); else throw e;
		}

		public static string getErrorText(Exception e, string appLog = "")
		{
			// Layout: system info, a blank line, the message, the stack trace on the next line,
			// another blank line, then appLog.
			return string.Format("{0}\n\n{1}\n{2}\n\n{3}", getSystemInfo(), e.Message, e.StackTrace, appLog);
		}

		public static void logException(Exception e, string log = "")
		{
			writeLogFile("error", getErrorText(e, log));
		}

		public static void writeLogFile(string namePreffix, string content)
		{
			// Uses local time to the second, giving names like "error_YYYY-MM-DD_HH-mm-ss.log";
			// two writes with the same prefix in the same second get the same name.
			string date = System.DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss");
			string fileName = string.Format("{0}_{1}.log", namePreffix, date);

			var persistence = PersistenceProvider.instance;
			persistence.writeData("logs/" + fileName, content);

			_logger.warnFormat("Log: {0}", fileName);
		}

		public static string getSystemInfo()
		{
			var parts = new string[] {
				string.Format("Build: {0}", AppInfo.version),
				string.Format("Device: {0}", AppPlatform.instance.getDeviceName()),
				string.Format("OS Codename: {0}", Android.OS.Build.VERSION.Codename),
				string.Format("OS Release: {0}", Android.OS.Build.VERSION.Release),
				string.Format("OS Sdk: {0}", Android.OS.Build.VERSION.Sdk),
				string.Format("OS SdkInt: {0}", Android.OS.Build.VERSION.SdkInt)
			};
			return string.Join("\n", parts);
		}

	}
}
