/*
 * Null-aware extensions: apply runs the action only on a non-null target and otherwise returns
 * null. GetAllFields lists instance fields.
 */
using System;
using System.Reflection;
namespace RallaTo.Common.Utils
{
	public static class ObjectUtil
	{
		public static bool notNull(this object target)
		{
			return target != null;
		}
		public static T apply<T>(this T target, Action<T> action) where T : class
		{
			if (target == null)
			{
				return default(T);
			}
			action(target);
			return target;
		}
		public static R apply<T, R>(this T target, Func<T, R> action) where T : class where R : class
		{
			if (target == null)
			{
				return default(R);
			}
			return action(target);
		}
		/// <summary>
		/// DeclaredOnly leaves out inherited fields, and without Static no static fields are
		/// returned; public and non-public ones are both included.
		/// </summary>
		public static FieldInfo[] GetAllFields(this Type type)
		{
			return type.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		}
	}
}
