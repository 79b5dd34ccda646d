/*
 * Draws a thick line through a list of local points as three triangle strips: a solid core plus
 * two borders that fade to transparent on their outer edge. For each path point,
 * Geom.GetOrthoPoints yields four global points across the line, and the strips are filled from
 * them and drawn on every call. Subclasses recolor vertices by overriding getVertexColor and call
 * computePoints after preparing their own data.
 */
using System;
using System.Collections.Generic;
using RallaTo.Display;
using Lightomania.Utils;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Lightomania.Display
{
	public class PathLineShape : ShapeBase
	{
		protected readonly List<Vector2> path;

		private readonly Color _color;
		private readonly Color _colorTransparent;
		private readonly float _width;
		private readonly float _borderWidth;
		private List<Quaternion<Vector2>> _points = new List<Quaternion<Vector2>>();

		public PathLineShape(List<Vector2> path, Color color, float width, float borderWidth)
		{
			this.path = path;

			_color = color;
			_colorTransparent = new Color((int)_color.R, (int)_color.G, (int)_color.B, 0);
			// Only the core width is multiplied by the stage scale; the border width is used as
			// given.
			_width = width * Stage.root.scaleXY;
			_borderWidth = borderWidth;
		}

		protected void computePoints()
		{
			var segments = path.Count - 1;
			// Full span across both borders: width 10 and border 3 give 16.
			var wholeWidth = _width + _borderWidth * 2;

			_points.Clear();
			for (var i = 0; i < segments; i++) {
				var vertexA = localToGlobal(path[i]);
				var vertexB = localToGlobal(path[i + 1]);

				var endGlobals = Geom.GetOrthoPoints(vertexA, vertexA, vertexB, _width, wholeWidth);

				_points.Add(endGlobals);
			}

			// The last point has no following segment, so its cross-section uses the direction
			// from the second-to-last point; this gives one entry per path point and needs at
			// least two points.
			var endGlobalsAdd = Geom.GetOrthoPoints(localToGlobal(path[path.Count - 1]), localToGlobal(path[path.Count - 2]),
				                    localToGlobal(path[path.Count - 1]), _width, wholeWidth);

			_points.Add(endGlobalsAdd);

			// Two vertices per entry: a 3-point path gives 6 vertices and 4 triangles per strip.
			var vertices = new VertexPositionColor[_points.Count * 2];
			var veticesBorder1 = new VertexPositionColor[_points.Count * 2];
			var veticesBorder2 = new VertexPositionColor[_points.Count * 2];

			for (var i = 0; i < _points.Count; i++) {
				initializeTriangleStrip(vertices, veticesBorder1, veticesBorder2, i);
			}

			Stage.graphicsDevice.DrawUserPrimitives(PrimitiveType.TriangleStrip, vertices, 0, vertices.Length - 2);
			Stage.graphicsDevice.DrawUserPrimitives(PrimitiveType.TriangleStrip, veticesBorder1, 0,
				veticesBorder1.Length - 2);
			Stage.graphicsDevice.DrawUserPrimitives(PrimitiveType.TriangleStrip, veticesBorder2, 0,
				veticesBorder2.Length - 2);
		}

		void initializeTriangleStrip(VertexPositionColor[] vertices, VertexPositionColor[] veticesBorder1, VertexPositionColor[] veticesBorder2, int index)
		{
			var step = index * 2;

			// Points 0 and 3 get the transparent color, so each border fades outward: border1
			// spans points 0 to 1, the core 1 to 2, and border2 2 to 3.
			veticesBorder1[0 + step].Color = _colorTransparent;
			veticesBorder1[0 + step].Position = new Vector3(_points[index].objectAtIndex(0), 0);

			veticesBorder1[1 + step].Color = getVertexColor(index);
			veticesBorder1[1 + step].Position = new Vector3(_points[index].objectAtIndex(1), 0);


			vertices[0 + step].Color = getVertexColor(index);
			vertices[0 + step].Position = new Vector3(_points[index].objectAtIndex(1), 0);

			vertices[1 + step].Color = getVertexColor(index);
			vertices[1 + step].Position = new Vector3(_points[index].objectAtIndex(2), 0);


			veticesBorder2[0 + step].Color = getVertexColor(index);
			veticesBorder2[0 + step].Position = new Vector3(_points[index].objectAtIndex(2), 0);

			veticesBorder2[1 + step].Color = _colorTransparent;
			veticesBorder2[1 + step].Position = new Vector3(_points[index].objectAtIndex(3), 0);
		}

		public override void draw()
		{
			if (path.Count < 2) {
				return;
			}
			computePoints();
		}

		protected virtual Color getVertexColor(int index)
		{
			return _color;
		}
	}
}
