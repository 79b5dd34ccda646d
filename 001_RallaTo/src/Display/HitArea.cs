/*
 * An invisible IButton whose hit rectangle runs from its origin to its size; the IButton press and
 * release callbacks raise pressEvent and releaseEvent, while leaving raises nothing.
 */
using System;
using Microsoft.Xna.Framework;

namespace RallaTo.Display
{
	/// <summary>
	/// An invisible rectangle (0,0)-size that catches presses for the objects below it.
	/// </summary>
	public class HitArea : DisplayObject, IButton
	{
		public event Action<HitArea> pressEvent;
		public event Action<HitArea> releaseEvent;
		private Vector2 _size;

		public override Rectangle internalBounds
		{
			// Ceiling rounds a fractional size up, so a size of 10.2 by 5 gives an 11 by 5
			// rectangle.
			get { return new Rectangle(0, 0, (int)Math.Ceiling(_size.X), (int)Math.Ceiling(_size.Y)); }
		}

		public override Vector2 size
		{
			get { return _size; }
			set { _size = value; }
		}

		public Rectangle hitArea
		{
			get { return internalBounds; }
		}

		public void onButtonPress()
		{
			if (pressEvent != null)
				pressEvent(this);
		}

		public void onButtonRelease()
		{
			if (releaseEvent != null)
				releaseEvent(this);
		}

		public void onButtonLeave()
		{
		}
	}
}
