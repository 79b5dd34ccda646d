/*
 * Draws a fan of separate triangles around the shape's global origin. Each triangle fades from a
 * fully transparent copy of the color at the centre to two outer vertices whose positions and
 * colors come from getRectAVertex at consecutive segment angles, and each is issued as its own
 * strip.
 */
using System;
using RallaTo.Display;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Lightomania.Display
{
	partial class LightingSeparatedShape : ShapeBase
	{
		private readonly int _radius;
		private readonly int _segments;
		private readonly Color _color;
		private double _maxRadius;

		public LightingSeparatedShape(int radius, int segments, Color color)
		{
			_radius = radius;
			_maxRadius = _radius / Math.Cos(Math.PI / 4);
			_segments = segments;
			_color = color;
		}

		public override void draw()
		{
			drawRectA();
		}

		void drawRectA()
		{
			var increment = 2 * Math.PI / _segments;


			for (var i = 0; i < _segments; i++) {
				var vertices = new VertexPositionColor[3];

				// Centre vertex keeps the RGB of _color with alpha 0, so each triangle fades in
				// from nothing at the origin.
				vertices[0].Color = new Color(_color, 0);
				vertices[0].Position = getVertex(0, increment * i);

				getRectAVertex(increment * i, out vertices[1].Position, out vertices[1].Color);
				getRectAVertex(increment * (i + 1), out vertices[2].Position, out vertices[2].Color);
				// Three vertices give Length - 2 = 1 triangle per call.
				Stage.graphicsDevice.DrawUserPrimitives(PrimitiveType.TriangleStrip, vertices, 0, vertices.Length - 2);
			}
		}

		Vector3 getVertex(double distance, double rotation)
		{
			var vertex = localToGlobal(Vector2.Zero) + (float)distance * Stage.root.scale * new Vector2((float)Math.Cos(rotation), (float)Math.Sin(rotation));
			return new Vector3(vertex, 0);
		}
	}
}
