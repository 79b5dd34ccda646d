/*
 * Numeric helpers: tolerance comparisons, clamping with bounds in either order, angle differences
 * in radians, interpolation, rounding and small min/max overloads.
 */
using RallaTo.Display;
using System;
using System.Runtime.CompilerServices;
namespace RallaTo.Common.Utils
{
	public static class MathUtil
	{
		/// <summary>
		/// The float forms of pi are for float callers; TO_DEGREES and TO_RADIANS are 180/pi and
		/// pi/180.
		/// </summary>
		public const double PI = 3.1415926535897931;
		public const double DOUBLE_PI = 6.2831853071795862;
		public const double TO_DEGREES = 57.295779513082323;
		public const double TO_RADIANS = 0.017453292519943295;
		public const float PI_F = 3.14159274f;
		public const float DOUBLE_PI_F = 6.28318548f;
		/// <summary>
		/// True only when the gap is strictly below epsilon, so a gap equal to epsilon counts as
		/// different.
		/// </summary>
		public static bool equalTo(this float target, float value, float epsilon = 1E-06f)
		{
			return Math.Abs(target - value) < epsilon;
		}
		public static bool equalTo(this double target, double value, double epsilon = 1E-06)
		{
			return Math.Abs(target - value) < epsilon;
		}
		public static bool isEven(this int value)
		{
			return value % 2 == 0;
		}
		public static bool isOdd(this int value)
		{
			return value % 2 != 0;
		}
		/// <summary>
		/// Bounds may come in either order: claimInt(15, 10, 0) sorts them to 0..10 and returns 10.
		/// </summary>
		public static int claimInt(this int value, int a, int b)
		{
			int lower = (a >= b) ? b : a;
			int upper = (a <= b) ? b : a;
			if (value < lower)
			{
				return lower;
			}
			if (value > upper)
			{
				return upper;
			}
			return value;
		}
		/// <summary>
		/// In-range values go through Math.Round, which rounds halves to even, so 2.5 gives 2 and
		/// 3.6 gives 4.
		/// </summary>
		public static int claimInt(this float value, int a, int b)
		{
			int lower = (a >= b) ? b : a;
			int upper = (a <= b) ? b : a;
			if (value < (float)lower)
			{
				return lower;
			}
			if (value > (float)upper)
			{
				return upper;
			}
			return value.roundToInt();
		}
		/// <summary>
		/// Goes through float, so the double is narrowed before it is clamped and rounded.
		/// </summary>
		public static int claimInt(this double value, int a, int b)
		{
			return ((float)value).claimInt(a, b);
		}
		public static float claimFloat(this float value, float a, float b)
		{
			float lower = !(a < b) ? b : a;
			float upper = !(a > b) ? b : a;
			if (value < lower)
			{
				return lower;
			}
			if (value > upper)
			{
				return upper;
			}
			return value;
		}
		public static float claimFloat(this double value, float a, float b)
		{
			return ((float)value).claimFloat(a, b);
		}
		public static double distance(double x1, double y1, double x2, double y2)
		{
			double dx = x2 - x1;
			double dy = y2 - y1;
			return Math.Sqrt(dx * dx + dy * dy);
		}
		public static bool between(this float value, float a, float b)
		{
			return value >= a && value <= b;
		}
		public static bool between(this double value, double a, double b)
		{
			return value >= a && value <= b;
		}
		/// <summary>
		/// Brings both angles into [0, 2pi) and folds their difference into [-pi, pi]. For 350° to
		/// 10°, 0.1745 - 6.1087 is -5.93, which is below -pi, so adding 2pi gives about 0.349
		/// (20°).
		/// </summary>
		public static double angleDiff(double angle1, double angle2)
		{
			angle1 %= DOUBLE_PI;
			angle2 %= DOUBLE_PI;
			if (angle1 < 0.0)
			{
				angle1 += DOUBLE_PI;
			}
			if (angle2 < 0.0)
			{
				angle2 += DOUBLE_PI;
			}
			double diff = angle2 - angle1;
			if (diff < -PI)
			{
				diff += DOUBLE_PI;
			}
			if (diff > PI)
			{
				diff -= DOUBLE_PI;
			}
			return diff;
		}
		public static float square(this float value)
		{
			return value * value;
		}
		/// <summary>
		/// distance 0 gives from and 1 gives to; from 0 to 8 at 0.25 gives 2, and values outside
		/// 0..1 extrapolate.
		/// </summary>
		public static float interpolate(float from, float to, float distance)
		{
			return from + distance * (to - from);
		}
		public static float toRadians(this float value)
		{
			return (float)((double)value * TO_RADIANS);
		}
		public static double toRadians(this double value)
		{
			return value * TO_RADIANS;
		}
		public static int roundToInt(this double value)
		{
			return (int)Math.Round(value);
		}
		public static int roundToInt(this float value)
		{
			return (int)Math.Round((double)value);
		}
		public static float min(float x1, float x2, float x3, float x4)
		{
			return Math.Min(Math.Min(x1, x2), Math.Min(x3, x4));
		}
		public static float max(float x1, float x2, float x3, float x4)
		{
			return Math.Max(Math.Max(x1, x2), Math.Max(x3, x4));
		}
		public static float min(float x1, float x2, float x3)
		{
			return Math.Min(Math.Min(x1, x2), x3);
		}
		public static float max(float x1, float x2, float x3)
		{
			return Math.Max(Math.Max(x1, x2), x3);
		}
	}
}
