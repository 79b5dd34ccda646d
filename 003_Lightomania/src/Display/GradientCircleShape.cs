/*
 * Draws concentric rings whose color fades from each listed color to the next, approximating each
 * circle by a fixed number of segments. Unit directions for the segment angles are computed once
 * in the constructor and reused on every draw, and each ring is sent to the device as one triangle
 * strip around the shape's global origin.
 */
using System;
using System.Collections.Generic;
using RallaTo.Display;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Lightomania.Display
{
	public class GradientCircleShape : ShapeBase
	{
		private readonly int _segments;
		/// <summary>
		/// Unit vectors (cos, sin) for each segment angle; with 4 segments they are (1,0), (0,1),
		/// (-1,0), (0,-1).
		/// </summary>
		private Vector2[] _segmentsData;

		public GradientCircleShape(List<float> radiuces, List<Color> colors, int segments)
		{
			this.radiuces = radiuces;
			this.colors = colors;
			_segments = segments;

			_segmentsData = new Vector2[segments];
			intialize();
		}

		public List<float> radiuces { get; private set; }
		public List<Color> colors { get; private set; }

		void intialize()
		{
			var increment = 2 * Math.PI / _segments;

			for (var i = 0; i < _segments; i++) {
				var rotation = increment * i;
				_segmentsData[i] = new Vector2((float)Math.Cos(rotation), (float)Math.Sin(rotation));
			}
		}

		public override void draw()
		{
			// Ring i spans radiuces[i] to radiuces[i+1], so n radii give n-1 rings, and colors
			// needs at least as many entries as radiuces.
			for (var i = 0; i < radiuces.Count - 1; i++) {
				drawRing(i);
			}
		}

		void drawRing(int index)
		{
			var global = localToGlobal(Vector2.Zero);

			var vertices = new VertexPositionColor[4 * _segments];
			for (var i = 0; i < _segments; i++) {
				// Each segment adds inner and outer at angle i, then inner and outer at angle i+1;
				// the next segment starts on those same two points, so the joining triangles have
				// zero area.
				var std = i * 4;

				vertices[0 + std].Color = colors[index];
				vertices[0 + std].Position = getVertex(global, index, i);

				vertices[1 + std].Color = colors[index + 1];
				vertices[1 + std].Position = getVertex(global, index + 1, i);

				vertices[2 + std].Color = colors[index];
				vertices[2 + std].Position = getVertex(global, index, i + 1);

				vertices[3 + std].Color = colors[index + 1];
				vertices[3 + std].Position = getVertex(global, index + 1, i + 1);
			}

			Stage.graphicsDevice.DrawUserPrimitives(PrimitiveType.TriangleStrip, vertices, 0, vertices.Length - 2);
		}

		Vector3 getVertex(Vector2 global, int radiusIndex, int rotation)
		{
			// Index _segments wraps to 0 so the last segment closes the ring.
			var j = rotation != _segments ? rotation : 0;
			var vertex = global + radiuces[radiusIndex] * Stage.root.scale * _segmentsData[j];
			return new Vector3(vertex, 0);
		}
	}
}
