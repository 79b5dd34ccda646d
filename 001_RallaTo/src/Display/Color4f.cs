using Microsoft.Xna.Framework;

namespace RallaTo.Display
{
	/// <summary>
	/// A colour with float channels (0..1), so small steps add up without byte rounding.
	/// </summary>
	public struct Color4f
	{
		public float R;
		public float G;
		public float B;
		public float A;

		public Color4f(float r, float g, float b, float a)
		{
			R = r;
			G = g;
			B = b;
			A = a;
		}

		public static Color4f fromColor(Color color)
		{
			return new Color4f(color.R / 255f, color.G / 255f, color.B / 255f, color.A / 255f);
		}

		public Color toColor()
		{
			return new Color(MathHelper.Clamp(R, 0f, 1f), MathHelper.Clamp(G, 0f, 1f), MathHelper.Clamp(B, 0f, 1f), MathHelper.Clamp(A, 0f, 1f));
		}
	}
}
