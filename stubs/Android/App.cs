// Stands in for Android.App (Xamarin.Android): a plain device's activity, dialogs, alarms and notifications, kept in memory.
using System;
using System.Collections.Generic;
using System.Threading;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace Android.App
{
	public enum Result
	{
		Ok = -1,
		Canceled = 0,
		FirstUser = 1,
	}

	public enum AlarmType
	{
		ElapsedRealtimeWakeup = 2,
	}

	[Flags]
	public enum PendingIntentFlags
	{
		UpdateCurrent = 0x08000000,
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class IntentFilterAttribute : Attribute
	{
		public IntentFilterAttribute(string[] actions)
		{
			Actions = actions;
		}

		public string[] Actions { get; private set; }
	}

	/// <summary>
	/// The device's screen: display size and language are the device's settings, set before the app reads them.
	/// The device starts and stops the activity through bringToFront and sendToBack.
	/// </summary>
	public class Activity : Context
	{
		public int displayWidth = 768;
		public int displayHeight = 1024;
		public string language = "en";

		/// <summary>Dialogs showing on this activity, oldest first.</summary>
		public readonly List<Dialog> dialogs = new List<Dialog>();

		private bool _created;
		private bool _started;

		public Resources Resources
		{
			get { return new Resources(language); }
		}

		public IWindowManager WindowManager
		{
			get { return new Display(displayWidth, displayHeight); }
		}

		public void Finish()
		{
			sendToBack();
		}

		public void bringToFront()
		{
			if (_started)
				return;
			if (!_created)
			{
				_created = true;
				OnCreate(null);
			}
			_started = true;
			OnStart();
			OnResume();
			OnWindowFocusChanged(true);
		}

		public void sendToBack()
		{
			if (!_started)
				return;
			_started = false;
			OnWindowFocusChanged(false);
			OnPause();
			OnStop();
		}

		public void StartActivityForResult(Intent intent, int requestCode)
		{
			StartActivity(intent);
		}

		/// <summary>Another screen (e.g. the store's) finished and hands its result back.</summary>
		internal void deliverResult(int requestCode, Result resultCode, Intent data)
		{
			OnActivityResult(requestCode, resultCode, data);
		}

		protected virtual void OnCreate(Bundle savedInstanceState) {}
		protected virtual void OnStart() {}
		protected virtual void OnResume() {}
		protected virtual void OnPause() {}
		protected virtual void OnStop() {}
		public virtual void OnWindowFocusChanged(bool hasFocus) {}
		protected virtual void OnActivityResult(int requestCode, Result resultCode, Intent data) {}
	}

	/// <summary>Shown dialogs sit in their activity's list, so a caller can find their buttons and press them.</summary>
	public class Dialog
	{
		private readonly Activity _activity;

		public Dialog(Context context)
		{
			_activity = (Activity)context;
		}

		public string title { get; private set; }
		public View contentView { get; private set; }
		public bool IsShowing { get; private set; }

		public void SetTitle(string title)
		{
			this.title = title;
		}

		public void SetContentView(View view)
		{
			contentView = view;
		}

		public void Show()
		{
			if (IsShowing)
				return;
			IsShowing = true;
			_activity.dialogs.Add(this);
		}

		public void Hide()
		{
			IsShowing = false;
			_activity.dialogs.Remove(this);
		}

		public void Dismiss()
		{
			Hide();
		}
	}

	public class AlertDialog : Dialog
	{
		private AlertDialog(Context context) : base(context)
		{
		}

		/// <summary>The message and the buttons are views of the dialog's content; a button closes the dialog after its handler.</summary>
		public class Builder
		{
			private readonly Context _context;
			private readonly AlertDialog _dialog;
			private readonly LinearLayout _content;

			public Builder(Context context)
			{
				_context = context;
				_dialog = new AlertDialog(context);
				_content = new LinearLayout(context);
				_dialog.SetContentView(_content);
			}

			public Builder SetTitle(string title)
			{
				_dialog.SetTitle(title);
				return this;
			}

			public Builder SetMessage(string message)
			{
				_content.AddView(new TextView(_context) { Text = message });
				return this;
			}

			public Builder SetPositiveButton(string text, EventHandler handler)
			{
				var button = new Button(_context) { Text = text };
				button.Click += (sender, args) =>
				{
					handler(_dialog, args);
					_dialog.Dismiss();
				};
				_content.AddView(button);
				return this;
			}

			public AlertDialog Show()
			{
				_dialog.Show();
				return _dialog;
			}
		}
	}

	public class Notification
	{
		public string title { get; internal set; }
		public string text { get; internal set; }
		public int smallIcon { get; internal set; }
		public bool autoCancel { get; internal set; }
		public PendingIntent contentIntent { get; internal set; }
	}

	/// <summary>The status bar: the notifications posted, by id.</summary>
	public class NotificationManager
	{
		private readonly Dictionary<int, Notification> _posted = new Dictionary<int, Notification>();

		public void Notify(int id, Notification notification)
		{
			lock (_posted)
				_posted[id] = notification;
		}

		public Dictionary<int, Notification> posted
		{
			get
			{
				lock (_posted)
					return new Dictionary<int, Notification>(_posted);
			}
		}
	}

	public class PendingIntent
	{
		private readonly Context _context;
		private readonly int _requestCode;
		private readonly Intent _intent;
		private readonly bool _broadcast;

		private PendingIntent(Context context, int requestCode, Intent intent, bool broadcast)
		{
			_context = context;
			_requestCode = requestCode;
			_intent = intent;
			_broadcast = broadcast;
		}

		public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, PendingIntentFlags flags)
		{
			return new PendingIntent(context, requestCode, intent, false);
		}

		/// <summary>Every call makes a new token carrying this intent's extras, as UpdateCurrent does.</summary>
		public static PendingIntent GetBroadcast(Context context, int requestCode, Intent intent, PendingIntentFlags flags)
		{
			return new PendingIntent(context, requestCode, intent, true);
		}

		/// <summary>Two tokens are the same when kind, request code and intent (extras aside) match.</summary>
		internal bool sameAs(PendingIntent other)
		{
			return _broadcast == other._broadcast && _requestCode == other._requestCode && _intent.filterEquals(other._intent);
		}

		internal void send()
		{
			if (!_broadcast)
			{
				_context.StartActivity(_intent);
				return;
			}
			var receiver = (BroadcastReceiver)Activator.CreateInstance(_intent.componentType);
			receiver.OnReceive(_context.ApplicationContext, _intent);
		}
	}

	/// <summary>Alarms are timers on elapsed time since boot; a due alarm sends its intent.</summary>
	public class AlarmManager
	{
		private readonly List<KeyValuePair<PendingIntent, Timer>> _alarms = new List<KeyValuePair<PendingIntent, Timer>>();

		public void Set(AlarmType type, long triggerAtMillis, PendingIntent operation)
		{
			lock (_alarms)
			{
				Cancel(operation);
				var alarm = new KeyValuePair<PendingIntent, Timer>(operation, new Timer(fire));
				_alarms.Add(alarm);
				alarm.Value.Change(Math.Max(0, triggerAtMillis - SystemClock.ElapsedRealtime()), Timeout.Infinite);
			}
		}

		public void Cancel(PendingIntent operation)
		{
			lock (_alarms)
			{
				foreach (var alarm in _alarms.FindAll(a => a.Key.sameAs(operation)))
				{
					alarm.Value.Dispose();
					_alarms.Remove(alarm);
				}
			}
		}

		// A timer made without a state object passes itself.
		private void fire(object timer)
		{
			PendingIntent operation = null;
			lock (_alarms)
			{
				var index = _alarms.FindIndex(a => a.Value == timer);
				if (index < 0)
					return;
				operation = _alarms[index].Key;
				_alarms[index].Value.Dispose();
				_alarms.RemoveAt(index);
			}
			operation.send();
		}
	}
}
