using Microsoft.Xna.Framework;
using RallaTo.Display;
using RallaTo.Engine.Resources;

namespace RallaTo.UserInterface.Controls
{
	/// <summary>
	/// Like Slice3HPanel, but the left, middle and right pieces are the sprite's frames 0, 1 and
	/// 2 (the last frame stands in for any that are missing).
	/// </summary>
	public class SliceSetHPanel : Slice9Panel
	{
		public SliceSetHPanel(SpriteResource resource) : base(resource, 3, 1)
		{
		}

		protected override SheetFrame getFrame(int column)
		{
			var frames = resource.frames;
			return frames[column < frames.Length ? column : frames.Length - 1];
		}

		protected override Rectangle getPiece(int column, int row)
		{
			return getFrame(column).textureBounds;
		}
	}
}
