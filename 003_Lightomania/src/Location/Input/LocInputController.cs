/*
 * Routes touch begin and end events from loc.inputWrapper to LocInputListener objects kept in one
 * list, sorted with the highest priority first. getListener returns the listener for a priority,
 * or creates and inserts one, so each priority has at most one listener. removeListener throws if
 * no listener has that priority. onInitialize subscribes to the wrapper and onDispose
 * unsubscribes, so touches are routed only between those calls.
 */
using System.Collections.Generic;
using Lightomania.Location.Abstracts;
using Microsoft.Xna.Framework.Input.Touch;

namespace Lightomania.Location.Input
{
	public class LocInputController : LocController
	{
		public LocInputController()
		{
		}
		
		protected override void onInitialize()
		{
			loc.inputWrapper.touchBeginEvent += onTouchBegin;
			loc.inputWrapper.touchEndEvent += onTouchEnd;
		}
		
		protected override void onDispose()
		{
			loc.inputWrapper.touchBeginEvent -= onTouchBegin;
			loc.inputWrapper.touchEndEvent -= onTouchEnd;
		}
		
		protected override void onUpdate()
		{
		}
		
		public LocInputListener getListener(int priority)
		{
			LocInputListener listener = findListener(priority);
			if (listener == null)
			{
				_listeners.Add(listener = new LocInputListener(priority));
				// compare returns -1 when the first listener has the higher priority, so the list
				// sorts in descending order. For example, priorities 1, 5, 3 become 5, 3, 1.
				_listeners.Sort(compare);
			}
			return listener;
		}
		
		public void removeListener(int priority)
		{
			LocInputListener listener = findListener(priority);
			if (listener == null)
			{
				throw new System.Exception("Couldn't found exeption");
			}
			_listeners.Remove(listener);
		}
		
		private LocInputListener findListener(int priority)
		{
			foreach (LocInputListener listener in _listeners)
			{
				if (listener.priority == priority) return listener;
			}
			return null;
		}
		
		private int compare(LocInputListener listener1, LocInputListener listener2)
		{
			if (listener1.priority > listener2.priority)
			{
				return -1;
			}
			else if (listener1.priority < listener2.priority)
			{
				return 1;
			}
			else
			{
				return 0;
			}
		}

		private void onTouchBegin(TouchLocation touchLocation)
		{
			foreach (LocInputListener listener in _listeners)
			{
				// A listener that holds a touch and has swallowed it is skipped, so new touches go
				// to lower listeners. dispatchTouchBeginEvent resets swallow, so a handler must
				// set swallow to true during the begin event to stop delivery to lower priorities.
				if (listener.isTouched && listener.swallow) continue;
				listener.dispatchTouchBeginEvent(touchLocation);
				if (listener.swallow) return;
			}
		}
		
		private void onTouchEnd(TouchLocation touchLocation)
		{
			foreach (LocInputListener listener in _listeners)
			{
				// Only a listener whose touchId matches the released touch gets the end event.
				if (listener.touchId != touchLocation.Id) continue;
				listener.dispatchTouchEndEvent(touchLocation);
				if (listener.swallow) return;
			}
		}

		private List<LocInputListener> _listeners = new List<LocInputListener>();
	}
}
