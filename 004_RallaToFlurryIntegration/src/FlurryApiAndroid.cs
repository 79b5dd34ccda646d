/*
 * Android backend that forwards the facade's calls to FlurryAgent. Starting the session applies
 * the debug, event-log and crash-capture flags, then hooks the base activity's start and stop
 * events so a Flurry session opens and closes with the activity. The activity passed to the agent
 * is looked up from AndroidPlatform.mainActivity on every call.
 */
using System;
using System.Collections.Generic;
using RallaTo.Platforms.Android;
using Android.Content;
using Android.App;
using Com.Flurry.Android;
using RallaTo.FlurryIntegration;

/*
Flurry API Documentation 
http://www.flurry.com/flurry-crash-analytics/integration-android-8.html
*/

namespace RallaTo.FlurryIntegration
{
	public class FlurryApiAndroid : FlurryApi
	{
		Activity activity
		{
			get { return AndroidPlatform.mainActivity; }
		}
		
		protected override void startSessionImpl()
		{
			if (FlurryApi.showDebugMessages) {
				FlurryAgent.SetLogEnabled(true);
				FlurryAgent.SetLogLevel(2);
            }
            if (FlurryApi.showEventMessages) {
                FlurryAgent.SetLogEvents(true);
            }
            if (FlurryApi.crashReportingEnabled) {
                FlurryAgent.SetCaptureUncaughtExceptions(true);
            }
			
			// Handlers are attached before the direct start call below, so later activity starts
			// and stops are tracked as well.
			AndroidPlatform.baseActivity.onStartEvent += OnStartActivity;
			AndroidPlatform.baseActivity.onStopEvent += OnStopActivity;
			
			// If start is after activity start, run it
			OnStartActivity();
		}
		
		protected override void logEventImpl(string eventName, Dictionary<string, string> props, bool timed)
		{
			// Null props come from the facade overloads without parameters and select the agent
			// overload that takes none.
			if (props == null)
			{
				FlurryAgent.LogEvent(eventName, timed);
			}
			else
			{
				FlurryAgent.LogEvent(eventName, props, timed);
			}
		}
		
		protected override void endTimedEventImpl(string eventName, Dictionary<string, string> props)
		{
			// Props may be null here and are passed through unchanged.
			FlurryAgent.EndTimedEvent(eventName, props);
		}
		
		protected override void logErrorImpl(string errorId, string message, Exception exception)
		{
			// Only the exception message is sent, when an exception is given.
			FlurryAgent.OnError(errorId, message, exception != null ? exception.Message : null);
		}
		
		public void OnStartActivity()
		{
			FlurryAgent.OnStartSession(activity, apiKey);
		}
			
		public void OnStopActivity()
		{
			FlurryAgent.OnEndSession(activity);
		}
	}
}
