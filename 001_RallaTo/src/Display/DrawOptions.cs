using Microsoft.Xna.Framework.Graphics;

namespace RallaTo.Display
{
	/// <summary>
	/// How an object and its children are drawn: the blend state and effect of the sprite batch
	/// (null means non-premultiplied alpha and no effect). SHAPE draws with vertex colours in
	/// screen pixels, for objects that call DrawUserPrimitives themselves.
	/// </summary>
	public class DrawOptions
	{
		public static readonly DrawOptions SHAPE = new DrawOptions { isShape = true };

		public BlendState blendState;
		public Effect effect;
		internal bool isShape;
	}
}
