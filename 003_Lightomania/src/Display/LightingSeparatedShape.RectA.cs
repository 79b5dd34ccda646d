using System;
using Microsoft.Xna.Framework;

namespace Lightomania.Display
{
	partial class LightingSeparatedShape
	{
		/// <summary>
		/// The point of the ray at rotation on the square whose half-side is the radius; its alpha
		/// grows with the distance, full at the corners (_maxRadius).
		/// </summary>
		void getRectAVertex(double rotation, out Vector3 position, out Color color)
		{
			var delta = rotation - Math.Round(rotation / (Math.PI / 2)) * (Math.PI / 2);
			var distance = _radius / Math.Cos(delta);
			position = getVertex(distance, rotation);
			color = new Color(_color, (float)(distance / _maxRadius));
		}
	}
}
