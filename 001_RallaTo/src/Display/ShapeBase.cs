namespace RallaTo.Display
{
	/// <summary>
	/// An object that draws its own vertex-coloured primitives in screen pixels (through
	/// Stage.graphicsDevice, with localToGlobal), outside the sprite batch.
	/// </summary>
	public class ShapeBase : DisplayObject
	{
		public ShapeBase()
		{
			drawOptions = DrawOptions.SHAPE;
		}
	}
}
