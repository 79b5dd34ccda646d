/*
 * LINQ-like operations that work straight on IEnumerator<T>. Each one advances the given
 * enumerator with MoveNext and never calls Reset, so it consumes as much as it reads and cannot be
 * reused for a second pass. where and map are lazy: they return WhereEnumerator and MapEnumerator
 * wrappers that pull from the parent only as they are moved, while the rest run at once. max and
 * min throw EmptyCollectionError when nothing is read, whereas firstOrDefault returns default(T).
 */
using RallaTo.Common.Errors;
using System;
using System.Collections.Generic;
namespace RallaTo.Common.Utils
{
	public static class EnumeratorUtil
	{
		public static void forEach<T>(this IEnumerator<T> enumerator, Action<T> action)
		{
			while (enumerator.MoveNext())
			{
				action(enumerator.Current);
			}
		}
		/// <summary>
		/// Stops at the first failing item and leaves the enumerator just past it; with no items
		/// the result is true.
		/// </summary>
		public static bool all<T>(this IEnumerator<T> enumerator, Predicate<T> condition)
		{
			while (enumerator.MoveNext())
			{
				if (!condition(enumerator.Current))
				{
					return false;
				}
			}
			return true;
		}
		/// <summary>
		/// Moves the enumerator one step, so a later consumer starts after the first item.
		/// </summary>
		public static bool any<T>(this IEnumerator<T> enumerator)
		{
			while (enumerator.MoveNext())
			{
				return true;
			}
			return false;
		}
		/// <summary>
		/// Gives default(T) when there are no items, which looks the same as a first item holding
		/// the default value.
		/// </summary>
		public static T firstOrDefault<T>(this IEnumerator<T> enumerator)
		{
			while (enumerator.MoveNext())
			{
				return enumerator.Current;
			}
			return default(T);
		}
		public static T firstOrDefault<T>(this IEnumerator<T> enumerator, Predicate<T> condition)
		{
			while (enumerator.MoveNext())
			{
				T current = enumerator.Current;
				if (condition(current))
				{
					return current;
				}
			}
			return default(T);
		}
		public static List<T> toList<T>(this IEnumerator<T> enumerator)
		{
			List<T> list = new List<T>();
			while (enumerator.MoveNext())
			{
				list.Add(enumerator.Current);
			}
			return list;
		}
		/// <summary>
		/// Nothing is read here. Filtering happens as the returned enumerator is moved, and it
		/// shares the parent's position.
		/// </summary>
		public static IEnumerator<T> where<T>(this IEnumerator<T> enumerator, Predicate<T> condition)
		{
			return new WhereEnumerator<T>(enumerator, condition);
		}
		public static IEnumerator<R> map<T, R>(this IEnumerator<T> enumerator, Func<T, R> mapper)
		{
			return new MapEnumerator<T, R>(enumerator, mapper);
		}
		/// <summary>
		/// Unlike where, this reads the whole enumerator at once into a new list.
		/// </summary>
		public static List<T> select<T>(this IEnumerator<T> enumerator, Predicate<T> condition)
		{
			List<T> list = new List<T>();
			while (enumerator.MoveNext())
			{
				T current = enumerator.Current;
				if (condition(current))
				{
					list.Add(current);
				}
			}
			return list;
		}
		public static int max<T>(this IEnumerator<T> enumerator, Func<T, int> selector)
		{
			if (enumerator == null)
			{
				throw new ArgumentNullException();
			}
			// hasAny marks that the first value has been seen. Seeding with it instead of 0 keeps
			// results right for all-negative input, such as -5 and -2 giving -2.
			int max = 0;
			bool hasAny = false;
			while (enumerator.MoveNext())
			{
				int value = selector(enumerator.Current);
				if (hasAny)
				{
					if (value > max)
					{
						max = value;
					}
				}
				else
				{
					max = value;
					hasAny = true;
				}
			}
			if (hasAny)
			{
				return max;
			}
			throw new EmptyCollectionError("Collection is empty");
		}
		/// <summary>
		/// A NaN never passes the &gt; test, so it is returned only if it comes first.
		/// </summary>
		public static float max<T>(this IEnumerator<T> enumerator, Func<T, float> selector)
		{
			if (enumerator == null)
			{
				throw new ArgumentNullException();
			}
			float max = 0f;
			bool hasAny = false;
			while (enumerator.MoveNext())
			{
				float value = selector(enumerator.Current);
				if (hasAny)
				{
					if (value > max)
					{
						max = value;
					}
				}
				else
				{
					max = value;
					hasAny = true;
				}
			}
			if (hasAny)
			{
				return max;
			}
			throw new EmptyCollectionError("Collection is empty");
		}
		public static int min<T>(this IEnumerator<T> enumerator, Func<T, int> selector)
		{
			if (enumerator == null)
			{
				throw new ArgumentNullException();
			}
			// Seeded from the first value in the same way as max, so 3, -1, 7 gives -1.
			int min = 0;
			bool hasAny = false;
			while (enumerator.MoveNext())
			{
				int value = selector(enumerator.Current);
				if (hasAny)
				{
					if (value < min)
					{
						min = value;
					}
				}
				else
				{
					min = value;
					hasAny = true;
				}
			}
			if (hasAny)
			{
				return min;
			}
			throw new EmptyCollectionError("Collection is empty");
		}
		public static float min<T>(this IEnumerator<T> enumerator, Func<T, float> selector)
		{
			if (enumerator == null)
			{
				throw new ArgumentNullException();
			}
			float min = 0f;
			bool hasAny = false;
			while (enumerator.MoveNext())
			{
				float value = selector(enumerator.Current);
				if (hasAny)
				{
					if (value < min)
					{
						min = value;
					}
				}
				else
				{
					min = value;
					hasAny = true;
				}
			}
			if (hasAny)
			{
				return min;
			}
			throw new EmptyCollectionError("Collection is empty");
		}
	}
}
