/*
 * Multiplies the selector's value for every item; an empty collection gives 1, the starting
 * product.
 */
using System;
using System.Collections.Generic;
namespace RallaTo.Common.Utils
{
	public static class CollectionsUtil
	{
		public static int Mult<T>(this IEnumerable<T> collection, Func<T, int> selector)
		{
			int product = 1;
			foreach (T current in collection)
			{
				product *= selector(current);
			}
			return product;
		}
	}
}
