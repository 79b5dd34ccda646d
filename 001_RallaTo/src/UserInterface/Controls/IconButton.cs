/*
 * Button built from a movie clip whose first child is the background and whose last child is the
 * icon. The button's own frame shows its state: 1 for pressed when there is more than one frame,
 * else 0. iconFrame and iconResource act on the icon.
 */
using RallaTo.Display;
using RallaTo.Display.Utils;
using RallaTo.Engine.Resources;


namespace RallaTo.UserInterface.Controls
{
	public class IconButton : ButtonBase
	{

		public IconButton(MovieClipResource resource) : base(resource)
		{
			// The size is fixed from the background once, at construction.
			size = background.size;
		}


		public IconButton(DisplayContainer parent, MovieClipResource resource) : this(resource)
		{
			this.parent = parent;
		}


		protected override void setPressedState()
		{
			currentFrame = totalFrames <= 1 ? 0 : 1;
		}


		protected override void setReleasedState()
		{
			currentFrame = 0;
		}


		public DisplayObject background
		{
			get
			{
				return getChildAt(0);
			}
		}


		public DisplayObject icon
		{
			get
			{
				return getIcon();
			}
		}


		/// <summary>
		/// Virtual, so subclasses can pick a different child; with only one child, the icon and the
		/// background are the same object.
		/// </summary>
		protected virtual DisplayObject getIcon()
		{
			return getChildAt(numChildren - 1);
		}


		public int iconFrame
		{
			get
			{
				return icon.currentFrame;
			}
			set
			{
				icon.currentFrame = value;
			}
		}


		public IResource iconResource
		{
			get
			{
				return DisplayUtil.getResource(icon);
			}
			set
			{
				DisplayUtil.setResource(icon, value);
			}
		}
	}
}
