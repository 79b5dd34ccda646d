/*
 * Draws a smooth line through a list of points. Each draw turns the caller's points into Bézier
 * control points, samples every curve into the given number of segments and replaces the base
 * class path with the result. The list is kept by reference, so changes to it show on the next
 * draw.
 */
using System.Collections.Generic;
using RallaTo.Display;
using Lightomania.Utils;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Lightomania.Display {
	internal class BeizerLineShape :  PathLineShape {
		protected List<Vector2> drawPath;

		private readonly int _segments;

		public BeizerLineShape(List<Vector2> path, Color color, float width, float borderWidth, int segments) : base (new List<Vector2>(), color, width, borderWidth) {
			drawPath = path;
			_segments = segments;
		}

		override public void draw() {
			recomputeBezierPath();

			base.draw();
		}

		protected void recomputeBezierPath() {
			if (drawPath.Count < 2) {
				return;
			}
			List<Vector2> controlPoints = new List<Vector2>();
			BeizerUtil.AddControlPoints(controlPoints, drawPath);

			List<Vector2> newPath = new List<Vector2>();
			BeizerUtil.AddBezierPoints(newPath, controlPoints, _segments);

			path.Clear();
			newPath.ForEach((vector) => {
				path.Add(vector);
			});
		}

	}
}
