/*
 * Static analytics facade: initialize builds the Android-backed instance, stores the API key on it
 * and starts its session, and later logging calls are forwarded to that instance's protected
 * virtual Impl methods. Each public call first checks canSendAnalytics and returns silently when
 * there is no instance or analytics are disabled, so events logged before initialize are dropped.
 * Overloads taking one key and value wrap them in a one-entry dictionary, while the overloads
 * without parameters pass null props.
 */
using System;
using System.Collections.Generic;
using RallaTo.Common.Logging;

namespace RallaTo.FlurryIntegration
{
	public class FlurryApi
	{
		/// <summary>
		/// Read on every logging call, so switching it off later stops forwarding without ending
		/// the session.
		/// </summary>
		public static bool analyticsEnabled = true;
		/// <summary>
		/// This flag, the next one and crashReportingEnabled are read only when the Android session
		/// starts, so they must be set before initialize to take effect.
		/// </summary>
		public static bool showDebugMessages = false;
		public static bool showEventMessages = false;
		public static bool crashReportingEnabled = false;
		
		protected static readonly Logger logger = Logger.create<FlurryApi>();
		
		protected string apiKey;
		
		// -- FlurryApiAndroid instance & lifecycle methods
		internal static FlurryApi instance { get; private set; }
		
		public static void initialize(string apiKey)
		{
			logger.infoFormat("initialize: {0}", apiKey);
			
			// The backend is always Android; apiKey is assigned before startSessionImpl because
			// opening the session reads it.
			instance = new FlurryApiAndroid();
			instance.apiKey = apiKey;
			
			instance.startSessionImpl();
		}
		
		// -- Logging public facing
		
		// Log a simple event without parameters
		public static void logEvent(string eventName)
		{
			if (!canSendAnalytics)
			{
				return;
			}
			
			instance.logEventImpl(eventName, null, false);
		}
		
		// Log simple event only one parameter
		public static void logEvent(string eventName, string key, string value)
		{
			if (!canSendAnalytics)
			{
				return;
			}
			
			Dictionary<string, string> props = new Dictionary<string, string>();
			// Add throws when key is null, so a null key fails here rather than being dropped.
			props.Add(key, value);
			
			instance.logEventImpl(eventName, props, false);
		}
		
		// Log an event with a set of parameters
		public static void logEvent(string eventName, Dictionary<string, string> props)
		{
			if (!canSendAnalytics)
			{
				return;
			}
			
			instance.logEventImpl(eventName, props, false);
		}
		
		// Log simple timed event with no params
		public static void logTimedEvent(string eventName)
		{
			if (!canSendAnalytics)
			{
				return;
			}
			
			instance.logEventImpl(eventName, null, true);
		}
		
		// Log simple timed event with one parameter
		public static void logTimedEvent(string eventName, string key, string value)
		{
			if (!canSendAnalytics)
			{
				return;
			}
			
			Dictionary<string, string> props = new Dictionary<string, string>();
			props.Add(key, value);
			
			instance.logEventImpl(eventName, props, true);
		}
		
		// Log a timed event with parameters
		public static void logTimedEvent(string eventName, Dictionary<string, string> props)
		{
			if (!canSendAnalytics)
			{
				return;
			}
			
			instance.logEventImpl(eventName, props, true);
		}
		
		public static void endTimedEvent(string eventName)
		{
			if (!canSendAnalytics)
			{
				return;
			}
			
			instance.endTimedEventImpl(eventName, null);
		}
		
		public static void endTimedEvent(string eventName, string key, string value)
		{
			if (!canSendAnalytics)
			{
				return;
			}
			
			Dictionary<string, string> props = new Dictionary<string, string>();
			props.Add(key, value);
			
			// Delegates to the dictionary overload, which runs the canSendAnalytics check a second
			// time.
			endTimedEvent(eventName, props);
		}
		
		public static void endTimedEvent(string eventName, Dictionary<string, string> props)
		{
			if (!canSendAnalytics)
			{
				return;
			}
			
			instance.endTimedEventImpl(eventName, props);
		}
		
		public static void logError(string errorId, string message, Exception exception)
		{
			if (!canSendAnalytics)
			{
				return;
			}
			
			instance.logErrorImpl(errorId, message, exception);
		}
		
		static bool canSendAnalytics
		{
			// False until initialize has run, since instance starts out null.
			get { return (instance != null && analyticsEnabled); }
		}
		
		// -- Impl
		protected virtual void startSessionImpl() { }
		/// <summary>
		/// These base implementations do nothing; FlurryApiAndroid overrides all of them.
		/// </summary>
		protected virtual void logEventImpl(string eventName, Dictionary<string, string> props, bool timed) { }	
		protected virtual void endTimedEventImpl(string eventName, Dictionary<string, string> props) { }	
		protected virtual void logErrorImpl(string errorId, string message, Exception exception) { }	
	}
}
