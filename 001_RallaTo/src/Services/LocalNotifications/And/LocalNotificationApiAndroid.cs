/*
 * Schedules and cancels local notifications on Android. schedule builds a notification and either
 * posts it at once or hands it to AlarmManager as a broadcast PendingIntent aimed at
 * NotificationPublisher, recording the id in LocalNotificationPersister. remove cancels an alarm
 * by rebuilding a matching PendingIntent with the same request code and drops the id; removeAll
 * walks the recorded ids. Every call goes through AndroidPlatform.mainActivity's application
 * context, so that activity has to be available first.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.V4.App;
using RallaTo.Platforms.Android;


namespace RallaTo.Services.LocalNotifications.And
{

	internal class LocalNotificationApiAndroid : ILocalNotificationApi 
	{
		private readonly LocalNotificationPersister _persister = new LocalNotificationPersister();


		public void schedule(int id, string text, DateTime date, int badgeNum) 
		{
			// With neither a bound icon nor a default icon nothing is scheduled; checkIconSet has
			// already logged the error.
			if (!LocalNotificationSettings.checkIconSet()) 
			{
				return;
			}

			Notification notification = new NotificationCompat.Builder(AndroidPlatform.mainActivity.ApplicationContext).
				SetContentTitle(LocalNotificationSettings.defaultTitle).
				SetSmallIcon(LocalNotificationSettings.getSmallIcon(id)).
				SetAutoCancel(true).
				SetContentIntent(createAppLaunchIntent()).
				SetContentText(text).
				Build();

			// Milliseconds from now to the target, compared in UTC; a date 5 s ahead gives about
			// 5000, and a past date gives a negative value.
			long delay = (long)((date.ToUniversalTime() - DateTime.UtcNow).TotalMilliseconds);
			// A delay of 100 ms or less, including past dates, posts immediately and never records
			// the id in the persister.
			if (delay > 100)
			{
				scheduleNotification(id, notification, delay);
			}
			else
			{
				NotificationManager notificationManager = getNotificationManager();
				notificationManager.Notify(id, notification);
			}
		}


		private PendingIntent createAppLaunchIntent()
		{
			Type mainActivityClass = AndroidPlatform.mainActivity.GetType();
			Context context = AndroidPlatform.mainActivity.ApplicationContext;

			Intent launchIntent = new Intent(context, mainActivityClass);
			launchIntent.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
			launchIntent.SetAction("android.intent.action.MAIN");
			launchIntent.AddCategory("android.intent.category.LAUNCHER");

			// Request code 0 and no flags, so every notification shares one launch PendingIntent.
			return PendingIntent.GetActivity(context, 0, launchIntent, 0);
		}


		public void remove(int id)
		{
			Context context = AndroidPlatform.mainActivity.ApplicationContext;

			Intent notificationIntent = new Intent(context, typeof(NotificationPublisher));
			// Matches the alarm set in scheduleNotification because PendingIntent matching uses
			// the component and the request code (id) and ignores extras.
			PendingIntent pendingIntent = PendingIntent.GetBroadcast(context, id, notificationIntent, 0);

			// A failed cancel is only logged; the id is still dropped from the persister below.
			try
			{
				AlarmManager alarmManager = getAlarmManager();
				alarmManager.Cancel(pendingIntent);
			}
			catch (Exception e)
			{
				Console.WriteLine(e.Message);
			}

			Console.WriteLine("--- Removing scheduled notification: " + id);
			_persister.removeScheduledId(id);
		}


		public void removeAll()
		{
			// getScheduledIds returns a copy, so remove can change the stored list during this
			// loop.
			foreach (int id in _persister.getScheduledIds())
			{
				remove(id);
			}
		}

		
		internal void scheduleNotification(int id, Notification notification, long delay) 
		{
			_persister.addScheduledId(id);

			Context context = AndroidPlatform.mainActivity.ApplicationContext;

			Intent notificationIntent = new Intent(context, typeof(NotificationPublisher));
			notificationIntent.PutExtra(NotificationPublisher.NOTIFICATION_ID, id);
			notificationIntent.PutExtra(NotificationPublisher.NOTIFICATION, notification);
		 
			// Using id as the request code keeps alarms for different ids apart; UpdateCurrent
			// replaces the extras when the same id is scheduled again.
			PendingIntent pendingIntent = PendingIntent.GetBroadcast(context, id, notificationIntent, PendingIntentFlags.UpdateCurrent); 
			// Elapsed-realtime time is unaffected by wall-clock changes, and the Wakeup alarm type
			// wakes the device when it fires.
			long futureInMillis = SystemClock.ElapsedRealtime() + delay;

			AlarmManager alarmManager = getAlarmManager();
			alarmManager.Set(AlarmType.ElapsedRealtimeWakeup, futureInMillis, pendingIntent);
		}

		
		internal static NotificationManager getNotificationManager()
		{
			Context context = AndroidPlatform.mainActivity.ApplicationContext;
			return (NotificationManager)context.GetSystemService(Context.NotificationService);
		}


		internal static AlarmManager getAlarmManager()
		{
			Context context = AndroidPlatform.mainActivity.ApplicationContext;
			return (AlarmManager)context.GetSystemService(Context.AlarmService);
		}
	}
}
