/*
 * Replays recorded touch input. Each update advances a tick counter, and when the next recorded
 * state's frame equals the tick, the touch is marked as held at that state's position and id.
 * Begin and end events come from comparing the held flag with the one from the previous update.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input.Touch;

namespace Lightomania.Location.Input
{
	class LocInputPlayer : LocInputWrapper
	{
		public LocInputPlayer(List<LocInputState> history)
		{
			// An empty history is rejected at construction.
			if (history.Count == 0) throw new Exception("history is empty");
			_history = history;
			isUpdatable = true;
		}

		protected override void onUpdate()
		{
			_isTouched = false;
			
			// Ticks start at 1 on the first update. At most one recorded state is consumed per
			// update, and only when its frame equals the tick exactly.
			_tick++;
			if (_history.Count > _historyFrame)
			{
				LocInputState state = _history[_historyFrame];
				if (state.frame == _tick)
				{
					_isTouched = true;
					_touchPosition = _history[_historyFrame].touchPosition;
					_touchId = _history[_historyFrame].id;
					_historyFrame++;
				}
			}
			
			// listenEvents must run before _wasTouched is updated. For example, frames 3, 4 and 7
			// give a begin at tick 3, no event at 4, an end at 5, a begin at 7 and an end at 8.
			// Each end reuses the last position and id.
			listenEvents();
			
			_wasTouched = _isTouched;
		}
		
		private void listenEvents()
		{
			if (isTouched && !_wasTouched)
			{
				TouchLocation loc = new TouchLocation(_touchId, TouchLocationState.Pressed, _touchPosition);
				dispatchTouchBeginEvent(loc);
			}
			
			if (!isTouched && _wasTouched)
			{
				TouchLocation loc = new TouchLocation(_touchId, TouchLocationState.Released, _touchPosition);
				dispatchTouchEndEvent(loc);
			}
		}
		
		public override bool isTouched { get { return _isTouched; } }
		public override List<TouchLocation> touchStates {
			get
			{
				// The list always has exactly one entry. When no touch is held, its state is
				// Invalid and its position is zero.
				TouchLocationState locationState = _isTouched ? TouchLocationState.Moved
					                                          : TouchLocationState.Invalid;
				Vector2 locationPosition = _isTouched ? _touchPosition : new Vector2();
				
				List<TouchLocation> locs = new List<TouchLocation>();
				locs.Add(new TouchLocation(_touchId, locationState, locationPosition));
				return locs;
			}
		}
		
		/// <summary>
		/// Playback is driven entirely by onUpdate, so no listeners are attached here.
		/// </summary>
		protected override void addListeners()
		{
		}
		
		protected override void removeListeners()
		{
		}
		
		private List<LocInputState> _history;
		private int _tick;
		private int _historyFrame;
		private bool _isTouched;
		private bool _wasTouched;
		private Vector2 _touchPosition;
		private int _touchId;
	}
}
