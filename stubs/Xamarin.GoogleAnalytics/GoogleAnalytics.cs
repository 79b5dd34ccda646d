// Stands in for Xamarin.GoogleAnalytics (Google Analytics for Android): trackers record the events they are given and print each.
using System;
using System.Collections.Generic;
using Android.Content;

namespace Xamarin.GoogleAnalytics.Tracking
{
	public class GoogleAnalytics
	{
		private static readonly GoogleAnalytics _instance = new GoogleAnalytics();
		private readonly Dictionary<string, Tracker> _trackers = new Dictionary<string, Tracker>();

		public static GoogleAnalytics GetInstance(Context context)
		{
			return _instance;
		}

		public void SetDebug(bool debug)
		{
		}

		public Tracker GetTracker(string trackingId)
		{
			lock (_trackers)
			{
				Tracker tracker;
				if (!_trackers.TryGetValue(trackingId, out tracker))
					_trackers[trackingId] = tracker = new Tracker();
				return tracker;
			}
		}
	}

	public class Tracker
	{
		/// <summary>Category, action, label and value of each event, in order.</summary>
		public readonly List<string> events = new List<string>();

		public void TrackEvent(string category, string action, string label, Java.Lang.Long value)
		{
			string text = string.Format("{0}/{1}/{2}/{3}", category, action, label, value == null ? "" : value.Value.ToString());
			lock (events)
				events.Add(text);
			Console.WriteLine("Google Analytics: " + text);
		}
	}
}
