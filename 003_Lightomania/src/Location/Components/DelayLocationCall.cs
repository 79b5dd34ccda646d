/*
 * Calls a stored action once after a delay, then removes itself from the engine.
 */
using System;
using RallaTo.Engine.Core;
using Lightomania.Location.Abstracts;

namespace Lightomania.Location.Components {

	internal class DelayLocationCall : LocController {

		private readonly Action _action;
		private readonly int _delay;

		private DelayActivity _delayActivity;


		public DelayLocationCall( Action action, int delay ) {
			_action = action;
			_delay = delay;
			_delayActivity = new DelayActivity( _delay );
		}


		protected override void onInitialize() {
			isUpdatable = true;
		}


		protected override void onUpdate() {
			// The action runs before removeSelf, and the component polls the delay on every update
			// until then.
			if( _delayActivity.complete ) {
				_action();
				removeSelf();
			}
		}


	}

}
