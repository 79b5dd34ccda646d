using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace Lightomania.Utils
{
	/// <summary>
	/// A smooth curve through a list of points, as cubic Bezier pieces (Catmull-Rom tangents).
	/// </summary>
	public static class BeizerUtil
	{
		/// <summary>
		/// Adds, for each span between two points, its start and two control points, then the
		/// last point: 3 * (n - 1) + 1 points in all.
		/// </summary>
		public static void AddControlPoints(List<Vector2> controlPoints, List<Vector2> points)
		{
			int last = points.Count - 1;
			for (int i = 0; i < last; i++)
			{
				Vector2 before = points[i > 0 ? i - 1 : i];
				Vector2 after = points[i + 2 <= last ? i + 2 : last];
				controlPoints.Add(points[i]);
				controlPoints.Add(points[i] + (points[i + 1] - before) / 6);
				controlPoints.Add(points[i + 1] - (after - points[i]) / 6);
			}
			controlPoints.Add(points[last]);
		}

		/// <summary>
		/// Adds segmentsCount points along each cubic piece, then the curve's end point.
		/// </summary>
		public static void AddBezierPoints(List<Vector2> path, List<Vector2> controlPoints, int segmentsCount)
		{
			for (int i = 0; i + 3 < controlPoints.Count; i += 3)
			{
				for (int s = 0; s < segmentsCount; s++)
				{
					path.Add(cubic(controlPoints[i], controlPoints[i + 1], controlPoints[i + 2], controlPoints[i + 3], (float)s / segmentsCount));
				}
			}
			path.Add(controlPoints[controlPoints.Count - 1]);
		}

		private static Vector2 cubic(Vector2 p0, Vector2 p1, Vector2 p2, Vector2 p3, float t)
		{
			float u = 1 - t;
			return u * u * u * p0 + 3 * u * u * t * p1 + 3 * u * t * t * p2 + t * t * t * p3;
		}
	}
}
