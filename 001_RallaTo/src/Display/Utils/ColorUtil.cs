using Microsoft.Xna.Framework;

namespace RallaTo.Display.Utils
{
	public static class ColorUtil
	{
		/// <summary>
		/// Channel by channel product (white leaves a colour as it is).
		/// </summary>
		public static Color multiply(Color a, Color b)
		{
			return new Color(a.R * b.R / 255, a.G * b.G / 255, a.B * b.B / 255, a.A * b.A / 255);
		}
	}
}
