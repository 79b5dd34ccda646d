/*
 * Computes the smallest XNA Rectangle that covers two rectangles, either by value or through ref
 * and out parameters that avoid copying the structs.
 */
using Microsoft.Xna.Framework;
using System;
namespace RallaTo.Common.Utils
{
	public static class RectUtil
	{
		/// <summary>
		/// (0,0,10,10) with (5,5,10,10) gives left 0, top 0, right 15 and bottom 15, so
		/// (0,0,15,15); an empty rectangle still counts by its position.
		/// </summary>
		public static Rectangle union(this Rectangle rect1, Rectangle rect2)
		{
			int left = Math.Min(rect1.X, rect2.X);
			int top = Math.Min(rect1.Y, rect2.Y);
			int right = Math.Max(rect1.Right, rect2.Right);
			int bottom = Math.Max(rect1.Bottom, rect2.Bottom);
			return new Rectangle(left, top, right - left, bottom - top);
		}
		public static void union(ref Rectangle rect1, ref Rectangle rect2, out Rectangle result)
		{
			int left = Math.Min(rect1.X, rect2.X);
			int top = Math.Min(rect1.Y, rect2.Y);
			int right = Math.Max(rect1.Right, rect2.Right);
			int bottom = Math.Max(rect1.Bottom, rect2.Bottom);
			result.X = left;
			result.Y = top;
			result.Width = right - left;
			result.Height = bottom - top;
		}
	}
}
