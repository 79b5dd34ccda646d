/*
 * Extension helpers for arrays. Random picking and in-place shuffling draw from
 * RandomUtil.randomInt, whose bounds are both inclusive. The rest wrap Array methods for index
 * lookup, wrap-around, bounds checks, copying and growing.
 */
using System;
using RallaTo.Common.Errors;
namespace RallaTo.Common.Utils
{
	public static class ArrayUtil
	{
		public static T getRandomItem<T>(this T[] array)
		{
			if (array.Length == 0)
			{
				throw new EmptyCollectionError("Collection is empty");
			}
			return array[RandomUtil.randomInt(0, array.Length - 1)];
		}
		public static int indexOf<T>(this T[] array, T item)
		{
			return Array.IndexOf(array, item);
		}
		public static bool contains<T>(this T[] array, T item)
		{
			return Array.IndexOf(array, item) >= 0;
		}
		public static T[] asArray<T>(this T item)
		{
			return new T[]
			{
				item
			};
		}
		public static void clear<T>(this T[] array)
		{
			Array.Clear(array, 0, array.Length);
		}
		/// <summary>
		/// Steps forward with wrap-around, so index 2 of a 3-item array gives 0; an empty array
		/// also gives 0.
		/// </summary>
		public static int nextIndex<T>(this T[] array, int index)
		{
			return (index < array.Length - 1) ? (index + 1) : 0;
		}
		public static bool containsIndex(this Array array, int index)
		{
			return index >= 0 && index < array.Length;
		}
		public static T getOrDefault<T>(this T[] array, int index, T defaultValue = default(T))
		{
			return (!array.containsIndex(index)) ? defaultValue : array[index];
		}
		public static T[] clone<T>(this T[] array)
		{
			return (T[])array.Clone();
		}
		/// <summary>
		/// Only grows. Array.Resize puts a new, longer copy into the caller's variable, which is
		/// why the array is passed by ref.
		/// </summary>
		public static void ensureCapacity<T>(ref T[] array, int size)
		{
			if (array.Length < size)
			{
				Array.Resize<T>(ref array, size);
			}
		}
		/// <summary>
		/// In-place Fisher-Yates shuffle: i runs down from Length-1 to 1, and each step swaps with
		/// a position picked from 0..i inclusive.
		/// </summary>
		public static void shuffle<T>(this T[] array)
		{
			int i = array.Length;
			while (i > 1)
			{
				i--;
				int index = RandomUtil.randomInt(0, i);
				T value = array[index];
				array[index] = array[i];
				array[i] = value;
			}
		}
	}
}
