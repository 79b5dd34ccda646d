using System;
using Microsoft.Xna.Framework;

namespace RallaTo.Display.Utils
{
	/// <summary>
	/// Angles are in radians, measured from +X towards +Y (screen down), as rotation uses them.
	/// </summary>
	public static class GeomUtil
	{
		/// <summary>
		/// The direction from one point to the other.
		/// </summary>
		public static double getAngle(Vector2 from, Vector2 to)
		{
			return Math.Atan2(to.Y - from.Y, to.X - from.X);
		}

		/// <summary>
		/// The turn from vector1's direction to vector2's, in -π..π.
		/// </summary>
		public static double getAngleDiff(Vector2 vector1, Vector2 vector2)
		{
			double diff = Math.Atan2(vector2.Y, vector2.X) - Math.Atan2(vector1.Y, vector1.X);
			if (diff > Math.PI)
				diff -= 2 * Math.PI;
			else if (diff < -Math.PI)
				diff += 2 * Math.PI;
			return diff;
		}

		/// <summary>
		/// Corners clockwise from the top left: top left, top right, bottom right, bottom left.
		/// </summary>
		public static Vector2[] getVertices(Rectangle rect)
		{
			return new[]
			{
				new Vector2(rect.Left, rect.Top), new Vector2(rect.Right, rect.Top),
				new Vector2(rect.Right, rect.Bottom), new Vector2(rect.Left, rect.Bottom)
			};
		}

		public static Vector2 posVector(Rectangle rect)
		{
			return new Vector2(rect.X, rect.Y);
		}

		public static Vector2 sizeVector(this Rectangle rect)
		{
			return new Vector2(rect.Width, rect.Height);
		}

		/// <summary>
		/// A rectangle at the origin with this size, rounded to whole pixels.
		/// </summary>
		public static Rectangle toRect(this Vector2 size)
		{
			return new Rectangle(0, 0, (int)Math.Round(size.X), (int)Math.Round(size.Y));
		}

		public static Rectangle toRect(this Point size)
		{
			return new Rectangle(0, 0, size.X, size.Y);
		}

		public static Vector2 toVector(Point point)
		{
			return new Vector2(point.X, point.Y);
		}

		public static Vector2 roundToInt(this Vector2 vector)
		{
			return new Vector2((float)Math.Round(vector.X), (float)Math.Round(vector.Y));
		}
	}
}
