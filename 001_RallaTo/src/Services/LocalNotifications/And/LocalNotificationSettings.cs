/*
 * Static icon configuration for Android notifications. bindIcon maps a message id to a small-icon
 * resource, and the first bound icon also becomes the default while defaultIcon is still negative.
 * checkIconSet gates scheduling, and getSmallIcon picks the per-id icon or the default.
 */
using System.Collections.Generic;
using RallaTo.Common.Logging;


namespace RallaTo.Services.LocalNotifications.And
{

	public class LocalNotificationSettings
	{

		public static string defaultTitle = "Message:";
		public static int defaultIcon = -1;

		internal static readonly Dictionary<int, int> smallIcons = new Dictionary<int, int>();

		private static readonly Logger _logger = Logger.create<LocalNotificationSettings>();


		public LocalNotificationSettings()
		{}

		
		public static void bindIcon(int messageId, int smallIconResource) 
		{
			smallIcons[messageId] = smallIconResource;
			if (defaultIcon < 0)
			{
				defaultIcon = smallIconResource;
			}
		}


		internal static bool checkIconSet() 
		{
			if (smallIcons.Count == 0 && defaultIcon < 0) 
			{
				_logger.error("Icon for messages is not set. See class AndroidLocalNotificationSettings.");
				return false;
			}
			return true;
		}


		internal static int getSmallIcon(int id)
		{
			// An id with no binding falls back to defaultIcon.
			return smallIcons.ContainsKey(id) ? smallIcons[id] : defaultIcon;
		}
	}
}
