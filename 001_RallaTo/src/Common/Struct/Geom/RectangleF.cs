/*
 * A float rectangle whose X, Y, Width and Height are stored exactly as given.
 */
namespace RallaTo.Common.Struct.Geom
{
	public struct RectangleF
	{
		public float X;
		public float Y;
		public float Width;
		public float Height;

		public RectangleF(float x, float y, float width, float height)
		{
			X = x;
			Y = y;
			Width = width;
			Height = height;
		}
	}
}
