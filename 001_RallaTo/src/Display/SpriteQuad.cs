using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace RallaTo.Display
{
	/// <summary>
	/// The four corners of a textured quad, drawn by DrawBatch.draw.
	/// </summary>
	public struct SpriteQuad
	{
		public VertexPositionColorTexture leftTop;
		public VertexPositionColorTexture rightTop;
		public VertexPositionColorTexture leftBottom;
		public VertexPositionColorTexture rightBottom;

		public void updateColor(ref Color color)
		{
			leftTop.Color = color;
			rightTop.Color = color;
			leftBottom.Color = color;
			rightBottom.Color = color;
		}
	}
}
