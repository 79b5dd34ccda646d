/*
 * Draws a vertical scroll indicator from three copies of one sprite: a top cap, a stretched middle
 * frame and a flipped bottom cap. The bar is sized by the ratio of view height to content height.
 * The owner calls validate when the content size changes and refreshPosition every frame; when the
 * bar would leave the view rectangle, its ends are pulled inside, shortening it. It starts
 * transparent and fades in or out over 500 ms through show and hide, which do nothing while
 * inactive.
 */
using RallaTo.Common.Utils;
using RallaTo.Display;
using RallaTo.Display.Utils;
using RallaTo.Motion;
using RallaTo.Motion.Properties;
using Lightomania.Abstracts;
using Lightomania.Bundles;
using Microsoft.Xna.Framework;
using System;
namespace Lightomania.UserInterface.Controls.Scroll
{
	internal class ScrollRoller : AppControl
	{
		private const int SHOW_HIDE_DURATION = 500;
		private Sprite _middlePart;
		private Sprite _topPart;
		private Sprite _bottomPart;
		private int _length;
		private readonly Rectangle _viewRect;
		private float _rollScale;
		private bool _showed;
		private int _minLength;
		private bool _active;
		public bool active
		{
			get
			{
				return this._active;
			}
			set
			{
				this._active = value;
				this.visible = value;
			}
		}
		public ScrollRoller(Rectangle viewRect, float scrollContainerHeight)
		{
			this._active = true;
			this._viewRect = viewRect;
			this.initContent();
			this.validate(scrollContainerHeight);
			Vector2 topRight = GeomUtil.getVertices(this._viewRect)[1];
			// Pinned to the view's top-right corner, the second vertex returned by getVertices,
			// and shifted left by its own width.
			base.position = DisplayObject.V(topRight.X - base.internalBounds.Width, topRight.Y);
			base.alpha = 0f;
		}
		private void initContent()
		{
			this._topPart = new Sprite(CommonBundle.scroll_roller);
			this._bottomPart = new Sprite(CommonBundle.scroll_roller);
			this._bottomPart.flipVertical = true;
			this._middlePart = new Sprite(CommonBundle.scroll_roller);
			this._middlePart.currentFrame = 1;
			base.addChild(this._topPart);
			base.addChild(this._middlePart);
			base.addChild(this._bottomPart);
			this._minLength = this._topPart.internalBounds.Height + this._bottomPart.internalBounds.Height + this._bottomPart.internalBounds.Height;
		}
		public void validate(float scrollContainerSize)
		{
			// Trace: a view height of 400 and content of 1000 give rollScale 0.4 and length 160,
			// while content no taller than the view gives 1 and hides the bar. The constructor's
			// content size of 0 divides to infinity, so a new roller starts hidden for a positive
			// view height.
			this._rollScale = Math.Min(1f, (float)this._viewRect.Height / scrollContainerSize);
			this.visible = (this._rollScale < 1f);
			this._length = Math.Max(this._minLength, (int)((float)this._viewRect.Height * this._rollScale));
			this.setBottomPartPosition((float)this._length - this._bottomPart.internalBounds.Height);
			this.validateMiddlePart();
		}
		private void setBottomPartPosition(float yPosition)
		{
			// Refuses a bottom position that would overlap the top cap, and the top setter
			// likewise refuses to pass the bottom cap, so the caps never cross.
			if (yPosition >= this._topPart.internalBounds.Height)
			{
				this._bottomPart.y = yPosition;
			}
		}
		private void setTopPartPosition(float yPosition)
		{
			if (this._bottomPart.y >= yPosition + this._topPart.internalBounds.Height)
			{
				this._topPart.y = yPosition;
			}
		}
		private void validateMiddlePart()
		{
			// At the minimum length the caps alone make up the bar, so the middle is hidden;
			// otherwise the middle is stretched to fill the gap, never below its natural height.
			if (this._length == this._minLength)
			{
				this._middlePart.visible = false;
				return;
			}
			this._middlePart.visible = true;
			this._middlePart.position = DisplayObject.V(0f, this._topPart.position.Y + this._topPart.internalBounds.Height);
			float middleLength = this._bottomPart.position.Y - this._topPart.position.Y - this._bottomPart.internalBounds.Height;
			this._middlePart.scaleY = Math.Max(1f, middleLength / this._middlePart.internalBounds.Height);
		}
		private void setEnds()
		{
			this.setBottomPartPosition(Math.Min((float)this._length, (float)this._viewRect.Bottom - base.position.Y) - this._bottomPart.internalBounds.Height);
			this.setTopPartPosition(Math.Max(0f, (float)this._viewRect.Top - base.position.Y));
			this.validateMiddlePart();
		}
		private bool overBounds()
		{
			return base.position.Y < (float)this._viewRect.Top || base.position.Y + (float)this._length > (float)this._viewRect.Bottom;
		}
		public void refreshPosition(float containerDeltaPosition)
		{
			// Continuing the trace with a view top of 0, a container scrolled 300 above it moves
			// the bar to y = 120. The bar's 160 length then ends at 280, inside the view.
			base.position = DisplayObject.V(base.position.X, (float)this._viewRect.Top + this._rollScale * containerDeltaPosition);
			if (this.overBounds())
			{
				this.setEnds();
			}
			else
			{
				this.setBottomPartPosition((float)this._length - this._bottomPart.internalBounds.Height);
				this.setTopPartPosition(0f);
				this.validateMiddlePart();
			}
		}
		public void show()
		{
			if (this._showed || !this._active)
			{
				return;
			}
			this._showed = true;
			TweenUtil.tweenSelf<DisplayObject, float>(this, 500, DisplayObject.ALPHA, 1f, null);
		}
		public void hide()
		{
			if (!this._showed || !this._active)
			{
				return;
			}
			this._showed = false;
			TweenUtil.tweenSelf<DisplayObject, float>(this, 500, DisplayObject.ALPHA, 0f, null);
		}
	}
}
