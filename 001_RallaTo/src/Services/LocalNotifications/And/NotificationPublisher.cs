/*
 * Broadcast receiver fired by the alarm set in scheduleNotification; it reads the Notification and
 * id extras and posts the notification through NotificationManager under that id.
 */
using System;
using Android.App;
using Android.Content;


namespace RallaTo.Services.LocalNotifications.And
{

	[BroadcastReceiver]
	public class NotificationPublisher : BroadcastReceiver 
	{
		public static string NOTIFICATION_ID = "notification-id";
		public static string NOTIFICATION = "notification";


		public override void OnReceive(Context context, Intent intent) 
		{
			Notification notification = (Notification)intent.GetParcelableExtra(NOTIFICATION);
			// A missing id extra reads as 0.
			int id = intent.GetIntExtra(NOTIFICATION_ID, 0);

			Console.WriteLine("--- NotificationPublisher: alarm received: " + id);

			NotificationManager notificationManager = (NotificationManager)context.GetSystemService(Context.NotificationService);
			notificationManager.Notify(id, notification);
		}
	}
}
