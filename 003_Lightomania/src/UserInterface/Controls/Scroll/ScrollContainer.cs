/*
 * Scrolls a list of display objects along one axis with dragging, inertia, rubber-band overscroll
 * and animated centring on an item; subclasses supply the axis through the abstract position and
 * size members. addItem only marks the layout stale, and the next frame lays the items out end to
 * end and recomputes the scroll bounds. While on stage, the container listens to stage press,
 * release and frame events. Each frame runs one of three states and then updates the roller and
 * item visibility. A release always returns to idle, which keeps any inertia going.
 */
using RallaTo.Common.Utils;
using RallaTo.Display;
using RallaTo.Motion;
using RallaTo.Motion.Properties;
using Lightomania.Location;
using Microsoft.Xna.Framework;
using System;
using System.Collections.Generic;
namespace Lightomania.UserInterface.Controls.Scroll
{
	internal abstract class ScrollContainer : DisplayContainer
	{
		private enum ScrollingState
		{
			DRAGGING,
			IDLE,
			MOVING_TO_ITEM
		}
		protected const int OVER_DISTANCE = 200;
		private readonly int _itemsDistance;
		private ScrollContainer.ScrollingState _state = ScrollContainer.ScrollingState.IDLE;
		protected List<DisplayObject> items = new List<DisplayObject>();
		protected DisplayContainer container = new DisplayContainer();
		private ScrollRoller _roller;
		/// <summary>
		/// Offset between cursor and container at press time, so the grabbed point stays under the
		/// cursor while dragging.
		/// </summary>
		private float _pressPositionDelta;
		private float _inertialSpeed;
		private float _containerMinPos;
		private float _containerMaxPos;
		private float _targetPosition;
		private bool _isContainerValid;
		private bool _stagePressed;
		protected Rectangle viewRect;
		protected Rectangle visibleRect;
		public event Action dragStartEvent;
		protected abstract float getItemPos(DisplayObject item);
		protected abstract void setItemPos(DisplayObject item, float value);
		protected abstract float getItemSize(DisplayObject item);
		protected abstract float containerPos
		{
			get;
			set;
		}
		protected abstract float appMousePos
		{
			get;
		}
		protected abstract float viewPos
		{
			get;
		}
		protected abstract float viewSize
		{
			get;
		}
		protected ScrollContainer(int itemsDistance, Rectangle viewRect, Rectangle visibleRect)
		{
			this._itemsDistance = itemsDistance;
			this.viewRect = viewRect;
			this.visibleRect = visibleRect;
			this._roller = new ScrollRoller(viewRect, 0f);
			this.containerPos = this.viewPos;
			base.addChild(this.container);
			base.addChild(this._roller);
			base.addedToStageEvent += new Action<DisplayObject>(this.onAddedToStage);
			// Stage handlers are attached only while on stage, so an off-stage container ignores
			// input and frames.
			base.removedFromStageEvent += new Action<DisplayObject>(this.onRemovedFromStage);
		}
		private void onAddedToStage(DisplayObject sender)
		{
			Stage.enterFrameEvent += new Action(this.onEnterFrame);
			Stage.input.pressEvent += new Action(this.onStagePress);
			Stage.input.releaseEvent += new Action(this.onStageRelease);
		}
		private void onRemovedFromStage(DisplayObject sender)
		{
			Stage.enterFrameEvent -= new Action(this.onEnterFrame);
			Stage.input.pressEvent -= new Action(this.onStagePress);
			Stage.input.releaseEvent -= new Action(this.onStageRelease);
		}
		private void onStagePress()
		{
			this._stagePressed = true;
		}
		private void onStageRelease()
		{
			this._stagePressed = false;
			this._state = ScrollContainer.ScrollingState.IDLE;
		}
		public void addItem(DisplayObject item)
		{
			this.items.Add(item);
			this.container.addChild(item);
			this._isContainerValid = false;
		}
		private void onEnterFrame()
		{
			if (!this._isContainerValid)
			{
				this.validateContainer();
			}
			if (this._state == ScrollContainer.ScrollingState.IDLE)
			{
				this.doIdleMove();
			}
			else
			{
				if (this._state == ScrollContainer.ScrollingState.DRAGGING)
				{
					this.doDragMove();
				}
				else
				{
					if (this._state == ScrollContainer.ScrollingState.MOVING_TO_ITEM)
					{
						this.doMoveToItem();
					}
				}
			}
			this._roller.refreshPosition((float)this.viewRect.Y - this.container.position.Y);
			this.updateItemsVisibility();
		}
		public void clear()
		{
			this.items.ForEach(delegate(DisplayObject it)
			{
				it.detachFromContainer();
			});
			this.items.Clear();
		}
		private void validateContainer()
		{
			float contentSize = 0f;
			foreach (DisplayObject item in this.items)
			{
				this.setItemPos(item, contentSize);
				// Trace: three items of size 100 with a gap of 10 are placed at 0, 110 and 220,
				// and contentSize ends at 330, trailing gap included.
				contentSize += this.getItemSize(item) + (float)this._itemsDistance;
			}
			// Continuing with viewPos 50 and viewSize 200: min = Math.Min(50 + 200 - 330, 0) = -80
			// and max = 50. The min is never above 0.
			this._containerMinPos = Math.Min(this.viewPos + this.viewSize - contentSize, 0f);
			this._containerMaxPos = this.viewPos;
			this._roller.validate(contentSize);
			this._isContainerValid = true;
		}
		private void doDragMove()
		{
			float prevContainerPos = this.containerPos;
			this.moveTo(this.appMousePos - this._pressPositionDelta);
			if (MathUtil.between(this.containerPos, this._containerMinPos, this._containerMaxPos))
			{
				float speed = this.containerPos - prevContainerPos;
				// A faster frame is taken outright; otherwise the inertia eases 15% toward this
				// frame's movement, so a pause before release slows the throw. Out-of-bounds
				// movement carries no inertia.
				if (Math.Abs(speed) > Math.Abs(this._inertialSpeed))
				{
					this._inertialSpeed = speed;
					return;
				}
				this._inertialSpeed += 0.15f * (speed - this._inertialSpeed);
				return;
			}
			else
			{
				this._inertialSpeed = 0f;
			}
		}
		private void doIdleMove()
		{
			// A drag starts only on a frame where the stage is pressed and the cursor, in local
			// coordinates, lies inside viewRect. A press outside leaves the list idle.
			if (this._stagePressed && this.viewRect.Contains(base.globalToLocal(Stage.input.cursorPosition)))
			{
				this._pressPositionDelta = this.appMousePos - this.containerPos;
				this._state = ScrollContainer.ScrollingState.DRAGGING;
				EventUtil.dispatch(this.dragStartEvent);
				this._roller.show();
				return;
			}
			// Inertia decays by 0.9 each frame: a speed of 10 falls below 0.1 after 44 frames, and
			// only then does an overscrolled container spring back to its bounds.
			if (Math.Abs(this._inertialSpeed) > 0.1f)
			{
				this.moveInertial();
			}
			else
			{
				if (this.containerPos < this._containerMinPos)
				{
					this.moveSmoothTo(this._containerMinPos);
				}
				else
				{
					if (this.containerPos > this._containerMaxPos)
					{
						this.moveSmoothTo(this._containerMaxPos);
					}
				}
			}
			if (Math.Abs(this._inertialSpeed) < 0.5f)
			{
				this._roller.hide();
			}
		}
		private void doMoveToItem()
		{
			if (Math.Abs(this._targetPosition - this.containerPos) < LocConstants.ZERO_EPSILON)
			{
				this._state = ScrollContainer.ScrollingState.IDLE;
				return;
			}
			this.moveSmoothTo(this._targetPosition);
		}
		private void moveSmoothTo(float pos)
		{
			// Closes 15% of the remaining gap per frame and snaps once a step drops under 1 unit.
			// A gap of 100 moves 15 first, then snaps when less than about 6.7 remains.
			float step = 0.15f * (pos - this.containerPos);
			if (Math.Abs(step) < 1f)
			{
				this.containerPos = pos;
				return;
			}
			this.containerPos += step;
		}
		private void moveInertial()
		{
			this._inertialSpeed *= 0.9f;
			this.moveTo(this.containerPos + this._inertialSpeed);
		}
		private void moveTo(float pos)
		{
			if (pos > this._containerMaxPos)
			{
				// Overscroll resists: the excess as a fraction of viewSize, capped at 1, scales
				// 200, the value of OVER_DISTANCE. With viewSize 400, going 100 past the max shows
				// only 50.
				float overRatio = (pos - this._containerMaxPos) / this.viewSize;
				float overDistance = MathUtil.claimFloat(overRatio, 0f, 1f) * 200f;
				this.containerPos = this._containerMaxPos + overDistance;
				return;
			}
			if (pos < this._containerMinPos)
			{
				float underRatio = (this._containerMinPos - pos) / this.viewSize;
				float underDistance = MathUtil.claimFloat(underRatio, 0f, 1f) * 200f;
				this.containerPos = this._containerMinPos - underDistance;
				return;
			}
			this.containerPos = pos;
		}
		protected virtual void updateItemsVisibility()
		{
			foreach (DisplayObject item in this.items)
			{
				// Tests only the item's origin point, in the parent's coordinates, against
				// visibleRect.
				item.visible = this.visibleRect.Contains(base.position + this.container.position + item.position);
			}
		}
		public bool rollerActive
		{
			get
			{
				return this._roller.active;
			}
			set
			{
				this._roller.active = value;
			}
		}
		public void setTargetItem(DisplayContainer value)
		{
			if (!this.items.Contains(value))
			{
				return;
			}
			// Aligns the item's start, not its centre, to the middle of the view. With viewPos 0,
			// viewSize 400, containerPos 0 and the item at 500, the target is -300, which is then
			// clamped into the bounds. Items not in the list are ignored.
			float itemPos = this.getItemPos(value) + this.containerPos;
			float offsetFromCenter = itemPos - (this.viewPos + 0.5f * this.viewSize);
			this._targetPosition = this.containerPos - offsetFromCenter;
			if (this._targetPosition < this._containerMinPos)
			{
				this._targetPosition = this._containerMinPos;
			}
			if (this._targetPosition > this._containerMaxPos)
			{
				this._targetPosition = this._containerMaxPos;
			}
			this._state = ScrollContainer.ScrollingState.MOVING_TO_ITEM;
		}
	}
}
