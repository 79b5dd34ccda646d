/*
 * Joins each item's ToString text with the separator through string.Join.
 */
using System.Collections.Generic;
namespace RallaTo.Common.Utils
{
	public static class EnumerableUtil
	{
		public static string joinStrings<T>(this IEnumerable<T> collection, string separator)
		{
			return string.Join<T>(separator, collection);
		}
	}
}
