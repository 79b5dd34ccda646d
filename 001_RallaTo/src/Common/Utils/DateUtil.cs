/*
 * DateTime extensions for finding the next given weekday, converting Unix seconds and checking age
 * against UTC now.
 */
using System;
namespace RallaTo.Common.Utils
{
	public static class DateUtil
	{
		/// <summary>
		/// Always moves forward. From a Wednesday (3) to Monday (1), 1 &lt;= 3 makes the target 8,
		/// so 5 days are added; the same weekday gives 7 days.
		/// </summary>
		public static DateTime Next(this DateTime from, DayOfWeek dayOfWeek)
		{
			int currentDay = (int)from.DayOfWeek;
			int targetDay = (int)dayOfWeek;
			if (targetDay <= currentDay)
			{
				targetDay += 7;
			}
			return from.AddDays((double)(targetDay - currentDay));
		}
		public static DateTime fromUnixTime(this long seconds)
		{
			DateTime dateTime = new DateTime(1970, 1, 1);
			dateTime = dateTime.AddSeconds((double)seconds);
			// The epoch DateTime has Unspecified kind, which ToLocalTime treats as UTC, so the
			// result is local time.
			return dateTime.ToLocalTime();
		}
		public static long toUnixTime(this DateTime dateTime)
		{
			TimeSpan timeSpan = dateTime - new DateTime(1970, 1, 1);
			return (long)timeSpan.TotalSeconds;
		}
		public static bool olderThanUtc(this DateTime value, TimeSpan interval)
		{
			return DateTime.UtcNow - value > interval;
		}
	}
}
