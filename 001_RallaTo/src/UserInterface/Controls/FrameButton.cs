/*
 * Button whose states are frames of its movie clip: frame 1 when pressed and frame 0 when
 * released. Its size is taken once from internalBounds at construction, and its icon is the top
 * child, whose resource can be read or replaced.
 */
using RallaTo.Display;
using RallaTo.Display.Utils;
using RallaTo.Engine.Resources;


namespace RallaTo.UserInterface.Controls
{

	public class FrameButton : ButtonBase
	{

		public FrameButton(DisplayContainer parent, MovieClipResource resource) : this(resource)
		{
			this.parent = parent;
		}


		public FrameButton(MovieClipResource resource) : base(resource)
		{
			size = internalBounds.sizeVector();
		}


		protected override void setPressedState()
		{
			// A single-frame clip stays on frame 0 when pressed.
			if (totalFrames > 1)
			{
				currentFrame = 1;
			}
		}


		protected override void setReleasedState()
		{
			currentFrame = 0;
		}


		public DisplayObject icon
		{
			get
			{
				return getIcon();
			}
		}


		private DisplayObject getIcon()
		{
			return this.getTopChild();
		}
		

		public IResource iconResource
		{
			get
			{
				return getIcon().getResource();
			}
			set
			{
				getIcon().setResource(value);
			}
		}
	}
}
