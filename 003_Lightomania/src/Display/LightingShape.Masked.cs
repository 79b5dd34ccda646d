using System;
using Microsoft.Xna.Framework;

namespace Lightomania.Display
{
	partial class LightingShape
	{
		/// <summary>
		/// The point of the ray at rotation that lies margin below the centre line, where the mask
		/// cuts the light off; its colour is the fade from the centre reached at that distance.
		/// </summary>
		void getMackedVertex(double margin, double rotation, out Vector3 position, out Color color)
		{
			var distance = (float)(margin / Math.Sin(rotation));
			position = getCircleVertex(distance, rotation);
			color = Color.Lerp(_transparentColor, _color, distance / _radius);
		}
	}
}
