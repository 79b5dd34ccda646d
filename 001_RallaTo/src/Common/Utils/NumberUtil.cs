/*
 * Runs an action count times, optionally passing the zero-based pass number; a zero or negative
 * count runs nothing.
 */
using System;
namespace RallaTo.Common.Utils
{
	public static class NumberUtil
	{
		public static void times(this int count, Action action)
		{
			for (int i = 0; i < count; i++)
			{
				action();
			}
		}
		public static void times(this int count, Action<int> action)
		{
			for (int i = 0; i < count; i++)
			{
				action(i);
			}
		}
	}
}
