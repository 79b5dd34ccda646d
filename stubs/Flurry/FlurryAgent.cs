// Stands in for Com.Flurry.Android (the Flurry Analytics agent for Android): records the events it is given and prints each.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;

namespace Com.Flurry.Android
{
	public static class FlurryAgent
	{
		/// <summary>Each event as "name", "name {k=v, ...}", with " (timed)", " (ended)" or "error id: message" as given.</summary>
		public static readonly List<string> events = new List<string>();

		// Log settings and the session change nothing that can be seen here.
		public static void SetLogEnabled(bool enabled)
		{
		}

		public static void SetLogLevel(int level)
		{
		}

		public static void SetLogEvents(bool enabled)
		{
		}

		public static void SetCaptureUncaughtExceptions(bool enabled)
		{
		}

		public static void OnStartSession(Context context, string key)
		{
		}

		public static void OnEndSession(Context context)
		{
		}

		public static void LogEvent(string eventName, bool timed)
		{
			LogEvent(eventName, null, timed);
		}

		public static void LogEvent(string eventName, IDictionary<string, string> parameters, bool timed)
		{
			record(eventName + format(parameters) + (timed ? " (timed)" : ""));
		}

		public static void EndTimedEvent(string eventName, IDictionary<string, string> parameters)
		{
			record(eventName + format(parameters) + " (ended)");
		}

		public static void OnError(string errorId, string message, string errorClass)
		{
			record(string.Format("error {0}: {1} ({2})", errorId, message, errorClass));
		}

		private static string format(IDictionary<string, string> parameters)
		{
			return parameters == null ? "" : " {" + string.Join(", ", parameters.Select(p => p.Key + "=" + p.Value)) + "}";
		}

		private static void record(string text)
		{
			lock (events)
				events.Add(text);
			Console.WriteLine("Flurry: " + text);
		}
	}
}
