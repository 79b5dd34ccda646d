using Microsoft.Xna.Framework;
using RallaTo.Display;

namespace RallaTo.UserInterface.Controls
{
	/// <summary>
	/// A view of the given size onto content that is dragged to scroll; the content never leaves
	/// a gap at the view's edges, and the vertical scroll bar marks the visible part.
	/// </summary>
	public class ScrollContainer : DisplayContainer
	{
		public bool lockHorizontal;

		private readonly HitArea _hitArea = new HitArea();
		private DisplayObject _content;
		private DisplayObject _vScrollBar;
		private Vector2 _size;
		private Vector2 _grab;

		public ScrollContainer()
		{
			_hitArea.parent = this;
			_hitArea.pressEvent += onPress;
		}

		public override Vector2 size
		{
			get { return _size; }
			set
			{
				_size = value;
				_hitArea.size = value;
				scrollTo(_content != null ? _content.position : Vector2.Zero);
			}
		}

		public override Rectangle internalBounds
		{
			get { return new Rectangle(0, 0, (int)_size.X, (int)_size.Y); }
		}

		public DisplayObject content
		{
			get { return _content; }
			set
			{
				if (_content != null)
					removeChild(_content);
				_content = value;
				addChildAt(_content, 1);
				scrollTo(Vector2.Zero);
			}
		}

		public DisplayObject vScrollBar
		{
			get { return _vScrollBar; }
			set
			{
				if (_vScrollBar != null)
					removeChild(_vScrollBar);
				_vScrollBar = value;
				addChild(_vScrollBar);
				scrollTo(_content != null ? _content.position : Vector2.Zero);
			}
		}

		private void onPress(HitArea hitArea)
		{
			_grab = globalToLocal(Stage.input.cursorPosition) - _content.position;
			Stage.enterFrameEvent += onDrag;
			Stage.input.releaseEvent += onRelease;
		}

		private void onDrag()
		{
			scrollTo(globalToLocal(Stage.input.cursorPosition) - _grab);
		}

		private void onRelease()
		{
			Stage.enterFrameEvent -= onDrag;
			Stage.input.releaseEvent -= onRelease;
		}

		/// <summary>
		/// Moves the content to position, kept so that it covers the view where it can.
		/// </summary>
		private void scrollTo(Vector2 position)
		{
			if (_content == null)
				return;
			Vector2 min = Vector2.Min(_size - _content.size, Vector2.Zero);
			position = Vector2.Clamp(position, min, Vector2.Zero);
			if (lockHorizontal)
				position.X = 0;
			_content.position = position;
			if (_vScrollBar == null)
				return;
			// The bar's length is the visible share of the content; it moves down as the content moves up.
			float share = _content.size.Y > 0 ? MathHelper.Min(_size.Y / _content.size.Y, 1) : 1;
			_vScrollBar.size = new Vector2(_vScrollBar.size.X, _size.Y * share);
			_vScrollBar.position = new Vector2(_size.X - _vScrollBar.size.X, min.Y < 0 ? position.Y / min.Y * (_size.Y - _vScrollBar.size.Y) : 0);
		}
	}
}
