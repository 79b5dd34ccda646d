// Stands in for Android.Content, Android.Content.Res and Android.Content.PM (Xamarin.Android): contexts, intents, receivers and a package manager of a plain device.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content.PM;
using Uri = Android.Net.Uri;

namespace Android.Content
{
	[Flags]
	public enum ActivityFlags
	{
		NewTask = 0x10000000,
		SingleTop = 0x20000000,
	}

	public class ActivityNotFoundException : Exception
	{
		public ActivityNotFoundException(string message) : base(message)
		{
		}
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class BroadcastReceiverAttribute : Attribute
	{
	}

	public abstract class BroadcastReceiver
	{
		public abstract void OnReceive(Context context, Intent intent);
	}

	/// <summary>
	/// A context made with "new" is a new device: its own services, settings and application context.
	/// The application context shares them.
	/// </summary>
	public class Context
	{
		public const string AlarmService = "alarm";
		public const string ConnectivityService = "connectivity";
		public const string NotificationService = "notification";

		private readonly Dictionary<string, object> _services;

		protected Context()
		{
			_services = new Dictionary<string, object>
			{
				{ AlarmService, new AlarmManager() },
				{ ConnectivityService, new Android.Net.ConnectivityManager() },
				{ NotificationService, new NotificationManager() },
			};
			ContentResolver = new ContentResolver();
			PackageManager = new PackageManager();
			ApplicationContext = new Context(this);
		}

		private Context(Context device)
		{
			_services = device._services;
			ContentResolver = device.ContentResolver;
			PackageManager = device.PackageManager;
			ApplicationContext = this;
		}

		public Context ApplicationContext { get; private set; }
		public ContentResolver ContentResolver { get; private set; }
		public PackageManager PackageManager { get; private set; }

		public object GetSystemService(string name)
		{
			object service;
			return _services.TryGetValue(name, out service) ? service : null;
		}

		/// <summary>No other app is installed, so nothing handles an intent.</summary>
		public void StartActivity(Intent intent)
		{
			// Every intent throws here, even one built with a class of the game itself, where
			// Android would start a declared activity.
			throw new ActivityNotFoundException("No Activity found to handle " + intent);
		}
	}

	/// <summary>The device's secure settings; its id is made once per device.</summary>
	public class ContentResolver
	{
		internal readonly Dictionary<string, string> secureSettings = new Dictionary<string, string>
		{
			{ "android_id", Random.Shared.NextInt64().ToString("x16") },
		};
	}

	public class Intent
	{
		public const string ActionSend = "android.intent.action.SEND";
		public const string ActionView = "android.intent.action.VIEW";
		public const string ExtraText = "android.intent.extra.TEXT";

		private readonly List<string> _categories = new List<string>();
		private readonly Dictionary<string, object> _extras = new Dictionary<string, object>();

		public Intent()
		{
		}

		public Intent(string action)
		{
			Action = action;
		}

		public Intent(string action, Uri uri)
		{
			Action = action;
			Data = uri;
		}

		public Intent(Context context, Type type)
		{
			componentType = type;
			ClassName = type.FullName;
		}

		public string Action { get; private set; }
		public Uri Data { get; private set; }
		public string Type { get; private set; }
		public ActivityFlags Flags { get; private set; }
		public string ClassName { get; private set; }
		internal Type componentType { get; private set; }

		public Intent AddFlags(ActivityFlags flags)
		{
			Flags |= flags;
			return this;
		}

		public Intent SetFlags(ActivityFlags flags)
		{
			Flags = flags;
			return this;
		}

		public Intent SetAction(string action)
		{
			Action = action;
			return this;
		}

		public Intent AddCategory(string category)
		{
			// Categories sit in a list, so a repeat is kept twice and their order counts in
			// filterEquals; Android keeps them as a set.
			_categories.Add(category);
			return this;
		}

		public Intent SetType(string type)
		{
			Type = type;
			return this;
		}

		public Intent SetClassName(string packageName, string className)
		{
			// The package name is dropped, unlike Android, where it is part of the component that
			// filterEquals compares.
			componentType = null;
			ClassName = className;
			return this;
		}

		public Intent PutExtra(string name, object value)
		{
			_extras[name] = value;
			return this;
		}

		public object GetParcelableExtra(string name)
		{
			object value;
			return _extras.TryGetValue(name, out value) ? value : null;
		}

		public int GetIntExtra(string name, int defaultValue)
		{
			object value;
			return _extras.TryGetValue(name, out value) && value is int ? (int)value : defaultValue;
		}

		/// <summary>Same action, data, type, class and categories; extras and flags play no part.</summary>
		internal bool filterEquals(Intent other)
		{
			return Action == other.Action && Equals(Data, other.Data) && Type == other.Type && ClassName == other.ClassName
				&& _categories.SequenceEqual(other._categories);
		}

		public override string ToString()
		{
			return string.Format("Intent {{ act={0} dat={1} cmp={2} }}", Action, Data, ClassName);
		}
	}
}

namespace Android.Content.Res
{
	public class Resources
	{
		internal Resources(string language)
		{
			Configuration = new Configuration { Locale = new Java.Util.Locale(language) };
		}

		public Configuration Configuration { get; private set; }
	}

	public class Configuration
	{
		public Java.Util.Locale Locale { get; internal set; }
	}
}

namespace Android.Content.PM
{
	public enum PackageInfoFlags
	{
		MatchDefaultOnly = 0x00010000,
	}

	public class PackageInfo
	{
	}

	public class ActivityInfo
	{
		public string Name { get; set; }
		public string PackageName { get; set; }
	}

	public class ResolveInfo
	{
		public ActivityInfo ActivityInfo { get; set; }
	}

	/// <summary>No app besides the game is installed on this device.</summary>
	public class PackageManager
	{
		public class NameNotFoundException : Exception
		{
			public NameNotFoundException(string name) : base(name)
			{
			}
		}

		public PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags)
		{
			// Every package name throws, the game's own included, where Android returns the
			// installed package's info.
			throw new NameNotFoundException(packageName);
		}

		public IList<ResolveInfo> QueryIntentActivities(Intent intent, PackageInfoFlags flags)
		{
			return new List<ResolveInfo>();
		}
	}
}
