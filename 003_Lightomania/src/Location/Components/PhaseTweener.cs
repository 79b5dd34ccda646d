/*
 * Advances a phase angle by a fixed step each update, wraps it into the range 0 to 2 pi, and
 * passes it to an optional callback, one full cycle per period.
 */
using System;
using RallaTo.Display;
using RallaTo.Engine.Core;

namespace Lightomania.Location.Components {

	internal class PhaseTweener : Component {

		public float phase;
		public int period = 1000;
		public Action<float> action;

		private float _step;

		private const float DOUBLE_PI = (float) ( 2 * Math.PI );


		public PhaseTweener( float phase = 0f, int period = 1000, Action<float> action = null ) {
			this.phase = phase;
			this.period = period;
			this.action = action;
		}


		protected override void onInitialize() {
			isUpdatable = true;
			// The step is fixed when the component is added, so changing period later has no
			// effect; example: if the period converts to 60 frames, the step is about 0.105
			// radians.
			_step = (float) ( 2 * Math.PI / Stage.timeToFrames( period ) );
		}


		protected override void onUpdate() {
			phase += _step;
			// The wrap also handles a phase set below 0 or above 2 pi through the fields or
			// relativePhase.
			if( phase < 0 ) {
				phase += DOUBLE_PI;
			}
			else if( phase > DOUBLE_PI ) {
				phase -= DOUBLE_PI;
			}
			if( action != null ) {
				action( phase );
			}
		}


		public float relativePhase { get { return phase / DOUBLE_PI; } set { phase = value * DOUBLE_PI; } }


	}

}
