/*
 * Draws a filled circle with a soft edge straight to the graphics device, one wedge per segment.
 * Each wedge is a six-vertex triangle strip: two vertices at the centre, two on the rim at the
 * radius, and two on an outer ring at radius plus border. The outer ring has alpha 0, so the
 * border fades out. Distances are scaled by the root stage scale and measured from the shape's
 * global origin.
 */
using RallaTo.Display;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;

namespace Lightomania.Display {
	internal class CircleShape :  ShapeBase {
		private readonly Color _color;
		private readonly float _radius;
		private readonly int _segments;
		private float _border;

		public CircleShape(float radius, Color color, float border, int segments)  {
			_radius = radius;
			_color = color;
			_segments = segments;
			_border = border;
		}

		override public void draw() {
			drawCircle();
		}

		private void drawCircle() {
			// With 32 segments, each wedge spans 2π/32 ≈ 0.196 radians.
			double segmentRotation = System.Math.PI * 2f / _segments;

			for (int i = 0; i < _segments; i++) {
				VertexPositionColor[] quad = new VertexPositionColor[6];

				quad[0].Color = _color;
				quad[0].Position = getVertex(0f, segmentRotation * i);

				quad[1].Color = _color;
				quad[1].Position = getVertex(0f, segmentRotation * i);

				quad[2].Color = _color;
				quad[2].Position = getVertex(_radius, segmentRotation * i);

				quad[3].Color = _color;
				quad[3].Position = getVertex(_radius, segmentRotation * (i + 1));

				quad[4].Color = new Color(_color, 0);
				quad[4].Position = getVertex(_radius + _border, segmentRotation * i);

				quad[5].Color = new Color(_color, 0);
				quad[5].Position = getVertex(_radius + _border, segmentRotation * (i + 1));

				// A strip of n vertices makes n - 2 triangles, so each wedge draws 4.
				Stage.graphicsDevice.DrawUserPrimitives(PrimitiveType.TriangleStrip, quad, 0, quad.Length - 2);
			}
		}

		private Vector3 getVertex(float radius, double rotation) {
			Vector2 vertex = localToGlobal(new Vector2()) + radius * Stage.root.scale * new Vector2((float)System.Math.Cos(rotation), (float)System.Math.Sin(rotation));
			return new Vector3(vertex, 0f);
		}

	}
}
