/*
 * Dictionary reads that fall back to a default instead of throwing, and a copy that replaces a
 * target's contents.
 */
using System.Collections;
using System.Collections.Generic;
namespace RallaTo.Common.Utils
{
	public static class DictionaryUtil
	{
		public static V getValueSafe<K, V>(this IDictionary<K, V> dictionary, K key, V defaultValue = default(V))
		{
			V result;
			if (!dictionary.TryGetValue(key, out result))
			{
				result = defaultValue;
			}
			return result;
		}
		/// <summary>
		/// A null from the indexer, as Hashtable gives for a missing key, or a value of another
		/// type fails the is test and yields defaultValue.
		/// </summary>
		public static V getValueSafe<V>(this IDictionary dictionary, object key, V defaultValue = default(V))
		{
			object obj = dictionary[key];
			return (!(obj is V)) ? defaultValue : ((V)obj);
		}
		public static void copyTo<K, V>(this IDictionary<K, V> source, IDictionary<K, V> target)
		{
			// Clearing first makes target hold exactly source's pairs afterwards.
			target.Clear();
			foreach (KeyValuePair<K, V> current in source)
			{
				target[current.Key] = current.Value;
			}
		}
	}
}
