/*
 * Draws a smoothed line as a row of quads filled with a one-pixel texture from the location
 * bundle. Each draw samples the caller's points into a Bézier path and converts every point to
 * global space. It asks Geom.GetOrthoPoints for a four-point set at each point using the line
 * width. Each quad joins the first and fourth points of two neighbouring sets and is drawn in the
 * stored color. Nothing is drawn when the composite alpha is zero or there are fewer than two
 * points.
 */
using System.Collections.Generic;
using RallaTo.Display;
using Lightomania.Utils;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Color = Microsoft.Xna.Framework.Color;
using Lightomania.Bundles;

namespace Lightomania.Display {
	internal class BeizerLineTexture :  Sprite {
		/// <summary>
		/// Sampled curve points in local space, rebuilt from drawPath on every draw.
		/// </summary>
		protected List<Vector2> path = new List<Vector2>();
		protected List<Vector2> drawPath;

		private List<Quaternion<Vector2>> _points = new List<Quaternion<Vector2>>();
		private Color _color;
		private readonly float _width;
		private readonly int _segments;
		private Texture2D _texture;
		private SpriteQuad _pixelQuad;

		public BeizerLineTexture(List<Vector2> path, Color color, float width, float borderWidth, int segments)  {
			drawPath = path;
			_color = color;
			_width = width;
			_segments = segments;
			_pixelQuad = new SpriteQuad();

			_texture = LocBundle.loc_pixel.frames[0].texture;
		}

		override public void draw() {
			if (compositeColor.A == 0) {
				return;
			}
			_pixelQuad = quad;
			recomputeBezierPath();
			computePoints();
		}

		protected void computePoints() {
			if (path.Count < 2) {
				return;
			}
			int segmentCount = path.Count - 1;
			_points.Clear();
			Vector2 pNext;
			Vector2 pPrev;
			for (int i = 0; i < segmentCount; i++) {
				pPrev = localToGlobal(path[i]);
				pNext = localToGlobal(path[i + 1]);
				Quaternion<Vector2> q = Geom.GetOrthoPoints(pPrev, pPrev, pNext, _width, _width);
				_points.Add(q);
			}

			// The last point has no following point, so it is passed together with the point
			// before it. This gives one set for every path point.
			Quaternion<Vector2> q1 = Geom.GetOrthoPoints(localToGlobal(path[path.Count - 1]), localToGlobal(path[path.Count - 2]), localToGlobal(path[path.Count - 1]), _width, _width);
			_points.Add(q1);

			// Starting at 1 pairs each set with the one before it, so n path points give n - 1
			// quads.
			for (int i = 1; i < _points.Count; i++) {
				Quaternion<Vector2> prev = _points[i];
				Quaternion<Vector2> prevPrev = _points[i - 1];

				_pixelQuad = quad;
				_pixelQuad.updateColor(ref _color);

				// Up left 
				_pixelQuad.leftTop.Position = new Vector3(prevPrev.first, 0f);

				// Bottom left 
				_pixelQuad.leftBottom.Position = new Vector3(prev.first, 0f);

				// Up right 
				_pixelQuad.rightTop.Position = new Vector3(prevPrev.fourth, 0f);

				// Bottom right 
				_pixelQuad.rightBottom.Position = new Vector3(prev.fourth, 0f);

				Stage.drawBatch.draw(_texture, ref _pixelQuad);
			}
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


		virtual protected Color getVertexColor(int index) {
			return _color;
		}

	}
}
