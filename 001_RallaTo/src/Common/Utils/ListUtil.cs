/*
 * List extensions for wrap-around stepping, resizing, stack-style popping, random picking and
 * shuffling through RandomUtil.randomInt. The add and remove helpers throw when the list does not
 * change as expected. On an empty list the getters and pop raise EmptyCollectionError, while the
 * OrDefault variants return default(T).
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RallaTo.Common.Errors;
namespace RallaTo.Common.Utils
{
	public static class ListUtil
	{
		public static bool isEmpty<T>(this List<T> list)
		{
			return list.Count == 0;
		}
		public static int nextIndex<T>(this List<T> list, int index)
		{
			return (index < list.Count - 1) ? (index + 1) : 0;
		}
		/// <summary>
		/// Returns the item after index and wraps to the first item at the end; on an empty list,
		/// list[0] throws.
		/// </summary>
		public static T nextItem<T>(this List<T> list, int index)
		{
			return (index < list.Count - 1) ? list[index + 1] : list[0];
		}
		/// <summary>
		/// Shrinking drops items from the tail. Growing raises Capacity once and then appends
		/// itemValue newSize - count times, so a 2-item list resized to 5 gains 3 entries.
		/// </summary>
		public static void resize<T>(this List<T> list, int newSize, T itemValue = default(T))
		{
			int count = list.Count;
			if (newSize < count)
			{
				list.RemoveRange(newSize, count - newSize);
			}
			else if (newSize > count)
			{
				if (newSize > list.Capacity)
				{
					list.Capacity = newSize;
				}
				list.AddRange(Enumerable.Repeat<T>(itemValue, newSize - count));
			}
		}
		/// <summary>
		/// An index at or past Count gives defaultValue.
		/// </summary>
		public static T getOrDefault<T>(this List<T> list, int index, T defaultValue = default(T))
		{
			return (index < list.Count) ? list[index] : defaultValue;
		}
		public static List<T> clone<T>(this List<T> list)
		{
			return new List<T>(list);
		}
		public static List<T> asList<T>(this T obj)
		{
			List<T> list = new List<T>();
			list.Add(obj);
			return list;
		}
		public static T getLastItem<T>(this IList<T> list)
		{
			if (list.Count == 0)
			{
				throw new EmptyCollectionError("Collection is empty");
			}
			return list[list.Count - 1];
		}
		public static T pop<T>(this IList<T> list)
		{
			if (list.Count == 0)
			{
				throw new EmptyCollectionError("Collection is empty");
			}
			T result = list[list.Count - 1];
			list.RemoveAt(list.Count - 1);
			return result;
		}
		public static T popOrDefault<T>(this IList<T> list)
		{
			return (list.Count == 0) ? default(T) : list.pop<T>();
		}
		public static T getRandomItem<T>(this IList<T> list)
		{
			if (list.Count == 0)
			{
				throw new EmptyCollectionError("Collection is empty");
			}
			return list[RandomUtil.randomInt(0, list.Count - 1)];
		}
		public static T getRandomOrDefault<T>(this IList<T> list)
		{
			return (list.Count <= 0) ? default(T) : list.getRandomItem<T>();
		}
		public static T getRandomOrDefault<T>(this IList<T> list, Predicate<T> condition)
		{
			T item;
			list.getRandomItem(condition, out item);
			return item;
		}
		/// <summary>
		/// Starts at a random index and walks forward with wrap-around, testing each item at most
		/// once: with Count 4 and start 2 it checks 2, 3, 0, 1, then returns false.
		/// </summary>
		public static bool getRandomItem<T>(this IList<T> list, Predicate<T> condition, out T result)
		{
			if (list.Count == 0)
			{
				result = default(T);
				return false;
			}
			int startIndex = RandomUtil.randomInt(0, list.Count - 1);
			int index = startIndex;
			while (true)
			{
				if (condition(list[index]))
				{
					result = list[index];
					return true;
				}
				index++;
				if (index == list.Count)
				{
					index = 0;
				}
				if (index == startIndex)
				{
					result = default(T);
					return false;
				}
			}
		}
		/// <summary>
		/// Contains uses equality, so an equal item already present counts as a duplicate.
		/// </summary>
		public static void addSafe<T>(this IList<T> list, T item)
		{
			if (list.Contains(item))
			{
				throw new ItemAlreadyExistsError("Object already exists");
			}
			list.Add(item);
		}
		/// <summary>
		/// Remove drops the first equal item; false means none was found, which becomes
		/// ItemNotFoundError.
		/// </summary>
		public static void removeSafe<T>(this IList<T> list, T item)
		{
			if (!list.Remove(item))
			{
				throw new ItemNotFoundError("Item not fount");
			}
		}
		/// <summary>
		/// Same backward Fisher-Yates swap as the array version; the list itself is changed and
		/// returned for chaining.
		/// </summary>
		public static IList<T> shuffle<T>(this IList<T> list)
		{
			int i = list.Count;
			while (i > 1)
			{
				i--;
				int index = RandomUtil.randomInt(0, i);
				T value = list[index];
				list[index] = list[i];
				list[i] = value;
			}
			return list;
		}
	}
}
