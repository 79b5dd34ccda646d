/*
 * Makes a display object pulse by looping a scale tween up to a peak scale and back, while
 * optionally shifting its position so the growth spreads around it. The pulse runs only while the
 * object is on stage and isActive is true. Stage add and remove events and the isActive setter all
 * go through updateState, which starts the tween, eases it out or drops it. Base position and
 * scale are captured once, on the first start or stop, and every later pulse returns to them.
 */
using System;
using RallaTo.Common.Utils;
using RallaTo.Display;
using RallaTo.Display.Utils;
using RallaTo.Engine.Resources;
using RallaTo.Motion;
using Microsoft.Xna.Framework;
using RallaTo.Engine.Core;
namespace Lightomania.UserInterface.Controls
{
	public class PulseTweener
	{
		private DisplayObject _target;
		private Action _tweenStartDelegate;
		private Action _tweenUpdateDelegate;
		private Vector2 _basePos;
		private float _baseScale;
		/// <summary>
		/// Peak scale, read at each startTween, so a change applies from the next cycle.
		/// </summary>
		private float _scale = 1.1f;
		private bool _initialized;
		/// <summary>
		/// Full pulse length: half goes up and half comes back, so 600 gives 300 each way.
		/// </summary>
		private int _period = 600;
		private bool _isActive;
		private bool _isMoving;
		private bool _updatePosition = true;
		public PulseTweener(DisplayObject target)
		{
			_target = target;
			this._tweenStartDelegate = new Action(this.startTween);
			this._tweenUpdateDelegate = new Action(this.updateTween);
			this._target.addedToStageEvent += delegate(DisplayObject it)
			{
				this.updateState();
			};
			this._target.removedFromStageEvent += delegate(DisplayObject it)
			{
				this.updateState();
			};
			if (this._target.isOnStage)
			{
				this.updateState();
			}
		}
		private void updateState()
		{
			if (this._target.isOnStage)
			{
				if (this._isActive && !this._isMoving)
				{
					this.startTween();
				}
				else
				{
					if (!this._isActive && this._isMoving)
					{
						this.stopTween();
					}
				}
			}
			else
			{
				// Leaving the stage drops the tween at once instead of easing back, so the target
				// keeps whatever scale it had on that frame.
				if (this._isMoving)
				{
					this._isMoving = false;
					TweenUtil.removeSelfTweens(this._target);
				}
			}
		}
		public void startTween()
		{
			this.ensureIsInitialized();
			int halfPeriod = MathUtil.roundToInt(0.5 * (double)this._period);
			TweenUtil.removeSelfTweens(this._target);
			// The onComplete callback calls startTween again, so the up-and-down cycle repeats
			// until the tweens are removed.
			TweenUtil.tweenSelf<DisplayObject, float>(this._target, halfPeriod, DisplayObject.SCALE_XY, this._scale, null).onUpdate(this._tweenUpdateDelegate).tween(halfPeriod, DisplayObject.SCALE_XY, this._baseScale, null).onUpdate(this._tweenUpdateDelegate).onComplete(this._tweenStartDelegate);
			this._isMoving = true;
		}
		public void stopTween()
		{
			this.ensureIsInitialized();
			int halfPeriod = MathUtil.roundToInt(0.5 * (double)this._period);
			TweenUtil.removeSelfTweens(this._target);
			// Eases back to the base scale over half a period; with no onComplete the loop ends
			// here.
			TweenUtil.tweenSelf<DisplayObject, float>(this._target, halfPeriod, DisplayObject.SCALE_XY, this._baseScale, null).onUpdate(this._tweenUpdateDelegate);
			this._isMoving = false;
		}
		private void ensureIsInitialized()
		{
			if (!this._initialized)
			{
				this._initialized = true;
				this._basePos = this._target.position;
				this._baseScale = this._target.scaleXY;
			}
		}
		private void updateTween()
		{
			if (this._updatePosition)
			{
				// Shifts by half the bounds size times the growth over scale 1: bounds of 100 by
				// 40 at scale 1.1 move the object by (-5, -2) from its base position.
				this._target.position = this._basePos - 0.5f * GeomUtil.sizeVector(this._target.internalBounds) * (this._target.scaleXY - 1f);
			}
		}
		public float scale
		{
			get
			{
				return this._scale;
			}
			set
			{
				this._scale = value;
			}
		}
		public int period
		{
			get
			{
				return this._period;
			}
			set
			{
				this._period = value;
			}
		}
		public bool isActive
		{
			get
			{
				return this._isActive;
			}
			set
			{
				if (this._isActive != value)
				{
					this._isActive = value;
					this.updateState();
				}
			}
		}
		public bool updatePosition
		{
			get
			{
				return this._updatePosition;
			}
			set
			{
				this._updatePosition = value;
			}
		}
	}
}
