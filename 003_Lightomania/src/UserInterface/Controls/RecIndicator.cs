/*
 * Adds a red circle to the given container and blinks it by toggling its visibility on each frame
 * where the timer reports a tick. The per-frame handler is detached once the circle leaves the
 * stage, so blinking stops there.
 */
using RallaTo.Common.Utils;
using RallaTo.Display;
using RallaTo.Engine.Core;
using RallaTo.Motion;
using RallaTo.Motion.Properties;
using Lightomania.Display;
using Microsoft.Xna.Framework;
using System;
namespace Lightomania.UserInterface.Controls
{
	internal class RecIndicator
	{
		private DisplayContainer _parent;
		private Vector2 _position;
		private CircleShape _shape;
		private TimerActivity _timer = new TimerActivity(250, 10000);
		public RecIndicator(DisplayContainer parent, Vector2 position)
		{
			this._parent = parent;
			this._position = position;
			this.initialize();
		}
		private void initialize()
		{
			this._shape = new CircleShape(10f, new Color(255, 50, 50), 2f, 10);
			this._shape.position = this._position;
			this._shape.enterFrameEvent += new Action(this.onFrameEnter);
			this._parent.addChild(this._shape);
			this._shape.removedFromStageEvent += new Action<DisplayObject>(this.onRemovedFromStage);
		}
		private void onRemovedFromStage(DisplayObject obj)
		{
			this._shape.enterFrameEvent -= new Action(this.onFrameEnter);
		}
		private void onFrameEnter()
		{
			// Visibility flips on each tick, so one full blink spans two ticks.
			if (this._timer.tick)
			{
				this._shape.visible = !this._shape.visible;
			}
		}
	}
}
