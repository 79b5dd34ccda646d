/*
 * Draws a segmented light around the shape's global origin: each segment fades from a transparent
 * centre to full color at _radius and is then filled solid out to the axis-aligned square of
 * half-side _radius. Segments whose index falls in a band set by the first mask value are drawn by
 * drawMackedSegment instead, with outer vertices from getMackedVertex. All geometry is rebuilt and
 * sent to the device on every draw.
 */
using System;
using System.Collections.Generic;
using RallaTo.Display;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Lightomania.Display
{
	partial class LightingShape : ShapeBase
	{
		private readonly int _radius;
		private readonly int _segments;
		private readonly Color _color;
		private readonly Color _transparentColor; 
		private readonly List<int> _masks;

		public LightingShape(int radius, Color color, int segments, List<int> masks)
		{
			_radius = radius;
			_segments = segments;
			_masks = masks;
			_color = color;
			_transparentColor = new Color(color, 0);
		}

		public override void draw()
		{
			drawCircle();
		}

		void drawCircle()
		{
			var increment = 2 * Math.PI / _segments;

			for (var i = 0; i < _segments; i++) {
				var mask = _masks[0];

				// Only _masks[0] is read, and an empty list throws. Example: 16 segments and mask
				// 2 give masked i = 2..5 and margin = _radius * sin(π/4), about 0.71 * _radius.
				if (i >= mask && i < _segments / 2 - mask) {
					var margin = _radius * Math.Sin(mask * increment);
					drawMackedSegment(i, increment, margin);
					continue;
				}

				drawUsualSegment(i, increment);
			}
		}

		void drawUsualSegment(int i, double increment)
		{
			// Strip triangles: (0,1,2) is degenerate from the doubled centre, (1,2,3) is the
			// gradient wedge out to the arc, and (2,3,4) and (3,4,5) fill solid from the arc to
			// the square edge.
			var vertices = new VertexPositionColor[6];

			vertices[0].Color = _transparentColor;
			vertices[0].Position = getCircleVertex(0, increment * i);

			vertices[1].Color = _transparentColor;
			vertices[1].Position = getCircleVertex(0, increment * i);

			vertices[2].Color = _color;
			vertices[2].Position = getCircleVertex(_radius, increment * i);

			vertices[3].Color = _color;
			vertices[3].Position = getCircleVertex(_radius, increment * (i + 1));

			vertices[4].Color = _color;
			vertices[4].Position = getRectVertex(_radius, increment * i);

			vertices[5].Color = _color;
			vertices[5].Position = getRectVertex(_radius, increment * (i + 1));

			Stage.graphicsDevice.DrawUserPrimitives(PrimitiveType.TriangleStrip, vertices, 0, vertices.Length - 2);
		}

		void drawMackedSegment(int i, double increment, double margin)
		{
			var vertices = new VertexPositionColor[4];

			vertices[0].Color = _transparentColor;
			vertices[0].Position = getCircleVertex(0, increment * i);

			vertices[1].Color = _transparentColor;
			vertices[1].Position = getCircleVertex(0, increment * i);

			getMackedVertex(margin, increment * i, out vertices[2].Position, out vertices[2].Color);

			getMackedVertex(margin, increment * (i + 1), out vertices[3].Position, out vertices[3].Color);

			Stage.graphicsDevice.DrawUserPrimitives(PrimitiveType.TriangleStrip, vertices, 0, vertices.Length - 2);
		}

		Vector3 getCircleVertex(float radius, double rotation)
		{
			var vertex = localToGlobal(Vector2.Zero) + radius * Stage.root.scale * new Vector2((float)Math.Cos(rotation), (float)Math.Sin(rotation));
			return new Vector3(vertex, 0);
		}

		Vector3 getRectVertex(float radius, double rotation)
		{
			// Snaps the angle to the nearest multiple of π/2, so delta stays within ±π/4 and
			// radius / cos(delta) lands on the square edge; π/6 gives 1.155 * radius, putting x
			// exactly at radius.
			var value = Math.Round(rotation / (Math.PI / 2)) * (Math.PI / 2);
			var delta = rotation - value;
			var newRadius = radius / Math.Cos(delta);

			return getCircleVertex((float)newRadius, rotation);
		}
	}
}
