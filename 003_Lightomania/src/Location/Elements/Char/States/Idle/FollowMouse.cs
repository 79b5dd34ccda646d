/*
 * Tracks the first active touch, converted to stage coordinates by dividing by the root scale.
 * setRandomTime is never called, so isTimeProcess stays false and no countdown ends it.
 */
using System;
using RallaTo.Display.Controllers;
using RallaTo.Display;
using Microsoft.Xna.Framework.Input.Touch;

namespace Lightomania.Location.Elements.Char.States.Idle
{
	public class FollowMouse:FollowTargetController
	{
		public FollowMouse()
		{
		}
		
		protected override void onInitialize()
		{
			base.onInitialize();
			time = int.MaxValue;
		}
		
		protected override void onUpdate()
		{
			base.onUpdate();
			
			InputController input = Stage.input;
			
			// With no touch, the last target position is kept.
			if (input.touchStates.Count > 0)
			{
				TouchLocation touchLocation = input.touchStates[0];
				targetPosition = touchLocation.Position / Stage.root.scaleXY;
			}
		}
	}
}
