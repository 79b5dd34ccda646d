/*
 * Draws a bordered line along the path prepared by recomputeBezierPath, with vertex colors running
 * from one step past color2 at the first point to color1 at the last. draw fills _colors with one
 * color per path point before computePoints, which reads them back through getVertexColor.
 */
using System.Collections.Generic;
using Lightomania.Utils;
using Microsoft.Xna.Framework;

namespace Lightomania.Display
{
	class PathGradientLineShape : BeizerLineShape
	{
		private List<Color> _colors = new List<Color>();

		protected readonly Color color1;
		protected readonly Color color2;

		public PathGradientLineShape(List<Vector2> path, Color color1, Color color2, float width, float borderWidth, int segments)
			: base(path, color1, width, borderWidth, segments)
		{
			this.color1 = color1;
			this.color2 = color2;
		}

		public override void draw()
		{
			if (drawPath.Count < 2) {
				return;
			}
			recomputeBezierPath();

			_colors.Clear();
			for (var i = 0; i < path.Count; i++) {
				_colors.Add(getInterpolatedColor(i));		
			}

			computePoints();
		}

		protected override Color getVertexColor(int index)
		{
			return _colors[index]; 
		}

		protected virtual Color getInterpolatedColor(int index)
		{
			// Integer math per channel: c2 - (index+1)*(c2-c1)/Count. With R going from 200 to 0
			// over 4 points this gives 150, 100, 50, 0.
			var segments = path.Count;
			return new Color(
				        System.Math.Abs(color2.R - (index + 1) * ((color2.R - color1.R)) / segments),
				        System.Math.Abs(color2.G - (index + 1) * ((color2.G - color1.G)) / segments),
				        System.Math.Abs(color2.B - (index + 1) * ((color2.B - color1.B)) / segments),
				        System.Math.Abs(color2.A - (index + 1) * ((color2.A - color1.A)) / segments));
		}
	}
}
