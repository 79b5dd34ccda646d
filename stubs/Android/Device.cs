// Stands in for Android (the platform's resources), Android.Net, Android.OS, Android.Provider, Android.Runtime and Android.Support.V4.App (Xamarin.Android): the rest of a plain device.
using System;
using System.Net.NetworkInformation;
using Android.App;
using Android.Content;

namespace Android.Net
{
	public class Uri
	{
		private readonly string _text;

		private Uri(string text)
		{
			_text = text;
		}

		public static Uri Parse(string text)
		{
			return new Uri(text);
		}

		public override bool Equals(object obj)
		{
			return obj is Uri && ((Uri)obj)._text == _text;
		}

		public override int GetHashCode()
		{
			return _text.GetHashCode();
		}

		public override string ToString()
		{
			return _text;
		}
	}

	public class NetworkInfo
	{
		public bool IsConnected { get; internal set; }
	}

	/// <summary>The device's network is this machine's: none active when no interface is up.</summary>
	public class ConnectivityManager
	{
		public NetworkInfo ActiveNetworkInfo
		{
			get { return NetworkInterface.GetIsNetworkAvailable() ? new NetworkInfo { IsConnected = true } : null; }
		}
	}
}

namespace Android.OS
{
	/// <summary>What the stand-in device says of itself: a generic device on API level 21.</summary>
	public static class Build
	{
		public const string Brand = "generic";
		public const string Manufacturer = "unknown";
		public const string Model = "stand-in";

		public static class VERSION
		{
			public const string Codename = "REL";
			public const string Release = "5.0";
			public const string Sdk = "21";
			public const int SdkInt = 21;
		}
	}

	public class Bundle
	{
	}

	public static class SystemClock
	{
		/// <summary>Milliseconds since the machine started.</summary>
		public static long ElapsedRealtime()
		{
			return Environment.TickCount64;
		}
	}
}

namespace Android.Provider
{
	public static class Settings
	{
		public static class Secure
		{
			public const string AndroidId = "android_id";

			public static string GetString(ContentResolver resolver, string name)
			{
				string value;
				return resolver.secureSettings.TryGetValue(name, out value) ? value : null;
			}
		}
	}
}

namespace Android
{
	/// <summary>The platform's own resources: the device's default application icon.</summary>
	public static class Resource
	{
		public static class Drawable
		{
			public const int SymDefAppIcon = 17301651;
		}
	}
}

namespace Android.Runtime
{
	public static class ResourceIdManager
	{
		/// <summary>Rewrites the resource ids of referenced libraries; there are none here.</summary>
		public static void UpdateIdValues()
		{
		}
	}
}

namespace Android.Support.V4.App
{
	public static class NotificationCompat
	{
		public class Builder
		{
			private readonly Notification _notification = new Notification();

			public Builder(Context context)
			{
			}

			public Builder SetContentTitle(string title)
			{
				_notification.title = title;
				return this;
			}

			public Builder SetContentText(string text)
			{
				_notification.text = text;
				return this;
			}

			public Builder SetSmallIcon(int icon)
			{
				_notification.smallIcon = icon;
				return this;
			}

			public Builder SetAutoCancel(bool autoCancel)
			{
				_notification.autoCancel = autoCancel;
				return this;
			}

			public Builder SetContentIntent(PendingIntent intent)
			{
				_notification.contentIntent = intent;
				return this;
			}

			public Notification Build()
			{
				return _notification;
			}
		}
	}
}
