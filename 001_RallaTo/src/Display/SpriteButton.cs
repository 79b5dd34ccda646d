using System;
using Microsoft.Xna.Framework;
using RallaTo.Common.Utils;
using RallaTo.Engine.Resources;

namespace RallaTo.Display
{
	/// <summary>
	/// A sprite that takes presses within its frame: pressed it shows frame 1 (when it has one),
	/// released or left frame 0. A disabled one takes none.
	/// </summary>
	public class SpriteButton : Sprite, IButton
	{
		public event Action<SpriteButton> pressEvent;
		public event Action<SpriteButton> releaseEvent;
		public event Action<SpriteButton> leaveEvent;

		public SpriteButton(SpriteResource resource) : base(resource)
		{
		}

		public SpriteButton(DisplayContainer parent, SpriteResource resource) : this(resource)
		{
			this.parent = parent;
		}

		public Rectangle hitArea
		{
			get { return enabled ? internalBounds : Rectangle.Empty; }
		}

		public void onButtonPress()
		{
			if (totalFrames > 1)
			{
				currentFrame = 1;
			}
			EventUtil.dispatch(pressEvent, this);
		}

		public void onButtonRelease()
		{
			currentFrame = 0;
			EventUtil.dispatch(releaseEvent, this);
		}

		public void onButtonLeave()
		{
			currentFrame = 0;
			EventUtil.dispatch(leaveEvent, this);
		}
	}
}
