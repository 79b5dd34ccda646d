/*
 * Random helpers that draw from one shared System.Random, created once per process.
 */
using RallaTo.Common.Data;
using System;
namespace RallaTo.Common.Utils
{
	public static class RandomUtil
	{
		private static Random _random = new Random();
		/// <summary>
		/// The result lies in [min, max), since NextDouble is below 1.
		/// </summary>
		public static float randomFloat(double min, double max)
		{
			return (float)(min + RandomUtil._random.NextDouble() * (max - min));
		}
		public static float randomFloat(float min, float max)
		{
			return (float)((double)min + RandomUtil._random.NextDouble() * (double)(max - min));
		}
		public static int randomSign()
		{
			return (RandomUtil._random.NextDouble() >= 0.5) ? 1 : -1;
		}
		public static bool randomBool()
		{
			return RandomUtil._random.NextDouble() < 0.5;
		}
		/// <summary>
		/// Both bounds are inclusive: for randomInt(0, 3), NextDouble() * 3 lies in [0, 3) and
		/// rounding gives 0 to 3.
		/// </summary>
		public static int randomInt(int min, int max)
		{
			return min + (int)Math.Round(RandomUtil._random.NextDouble() * (double)(max - min));
		}
		public static float randomFloat()
		{
			return (float)RandomUtil._random.NextDouble();
		}
		public static float randomFloat(this FloatRange range)
		{
			return RandomUtil.randomFloat(range.min, range.max);
		}
	}
}
