/*
 * Holds one priority level of touch input. The controller calls dispatchTouchBeginEvent and
 * dispatchTouchEndEvent, which record the touch id and touched flag and then forward the touch to
 * subscribers. A subscriber keeps the touch from lower listeners by setting swallow during the
 * event.
 */
using System;
using RallaTo.Common.Utils;
using Lightomania.Location.Abstracts;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input.Touch;

namespace Lightomania.Location.Input
{
	public class LocInputListener : LocContext
	{
		public event Action<TouchLocation> touchBeginEvent
		{
			add { _touchBeginEvent += value; }
			remove { _touchBeginEvent -= value; }
		}
		
		public event Action<TouchLocation> touchEndEvent
		{
			add { _touchEndEvent += value; }
			remove { _touchEndEvent -= value; }
		}
		
		public LocInputListener(int priority)
		{
			this.priority = priority;
		}
		
		public int priority { get; private set; }
		public int touchId { get; private set; }
		public bool isTouched { get; private set; }
		public bool swallow { get; set; }
	
		public TouchLocation touchLocation {
			get 
			{
				foreach (TouchLocation location in loc.inputWrapper.touchStates)
				{
					if (location.Id == touchId) return location;
				}
				// When the tracked id is not among the wrapper's current touches, a default
				// TouchLocation is returned.
				return new TouchLocation();
			}
		}
		
		public Vector2 touchPosition {
			get 
			{
                // Only GAME_PLAY and TUTORIAL_WRITE map the touch into content space. Other
                // behaviours return raw screen coordinates.
                if ((loc.behaviour == LocationBehaviour.GAME_PLAY) ||
                    (loc.behaviour == LocationBehaviour.TUTORIAL_WRITE))
				{
					return loc.content.globalToLocal(touchLocation.Position);
				} 
				else
				{
					return touchLocation.Position; 
				}
			}
		}
		
		public void dispatchTouchBeginEvent(TouchLocation touchLocation)
		{
			// swallow is cleared before the handlers run, so a handler must set it again on every
			// touch to keep swallowing.
			touchId = touchLocation.Id;
			isTouched = true;
			swallow = false;
			EventUtil.dispatch(_touchBeginEvent, touchLocation);
		}
		
		public void dispatchTouchEndEvent(TouchLocation touchLocation)
		{
			// touchId is kept after release, so touchLocation still looks up the last id.
			isTouched = false;
			swallow = false;
			EventUtil.dispatch(_touchEndEvent, touchLocation);
		}
		
		private Action<TouchLocation> _touchBeginEvent;
		private Action<TouchLocation> _touchEndEvent;
	}
}
