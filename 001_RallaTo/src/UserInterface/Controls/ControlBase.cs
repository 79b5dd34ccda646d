using System.Collections;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using RallaTo.Display;
using RallaTo.Display.Utils;
using RallaTo.Engine.Resources;

namespace RallaTo.UserInterface.Controls
{
	/// <summary>
	/// A clip with a layout size. Until size is set it is the size of the children; setting it
	/// (or validateControl) lays the children out again. A disabled control is drawn at
	/// disabledAlpha.
	/// </summary>
	public class ControlBase : MovieClip, IEnumerable<DisplayObject>
	{
		private Vector2? _size;
		private bool _inLayout;

		public float disabledAlpha = 0.5f;

		public ControlBase()
		{
		}

		public ControlBase(MovieClipResource resource) : base(resource)
		{
		}

		public ControlBase(DisplayContainer parent)
		{
			this.parent = parent;
		}

		public override Vector2 size
		{
			get { return _size ?? base.size; }
			set
			{
				_size = value;
				layout();
			}
		}

		public void validateControl()
		{
			layout();
		}

		public Rectangle getChildrenBounds()
		{
			return internalBounds;
		}

		protected virtual void applyLayout()
		{
		}

		protected virtual Vector2 measureSize()
		{
			return getChildrenBounds().sizeVector();
		}

		protected override void onEnabledChange()
		{
			alpha = enabled ? 1f : disabledAlpha;
		}

		private void layout()
		{
			if (_inLayout)
			{
				return;
			}
			_inLayout = true;
			applyLayout();
			_inLayout = false;
		}

		public IEnumerator<DisplayObject> GetEnumerator()
		{
			return children.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}
