/*
 * Invokes an Action delegate only when it is not null, so events with no handlers can be raised
 * without a check at each call site.
 */
using System;
namespace RallaTo.Common.Utils
{
	public static class EventUtil
	{
		public static void dispatch(this Action target)
		{
			if (target != null)
			{
				target();
			}
		}
		public static void dispatch<T>(this Action<T> target, T arg)
		{
			if (target != null)
			{
				target(arg);
			}
		}
		public static void dispatch<A, B>(this Action<A, B> target, A a, B b)
		{
			if (target != null)
			{
				target(a, b);
			}
		}
	}
}
