/*
 * Fades only alpha: RGB stays color2, and alpha drops by (color2.A - color1.A)/40 per point no
 * matter how long the path is.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace Lightomania.Display
{
	class TrajectoryPathShape : PathGradientLineShape
	{
		public TrajectoryPathShape(List<Vector2> path, Color color1, Color color2, float width, float borderWidth, int segments)
			: base(path, color1, color2, width, borderWidth, segments)
		{
		}

		protected override Color getInterpolatedColor(int index)
		{
			var alpha = color2.A - (index + 1) * (color2.A - color1.A) / 40;
			// With alphas 255 and 0, alpha reaches 0 at index 39 and stays there for later points.
			alpha = alpha >= 0 ? alpha : 0;
			return new Color((int)color2.R, (int)color2.G, (int)color2.B, alpha);
		}
	}
}
