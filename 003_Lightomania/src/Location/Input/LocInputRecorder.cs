/*
 * Records a history of the primary touch. Each update moves a frame counter forward, and while a
 * touch is held it appends that touch's position, id and frame number to history. It also narrows
 * the touch list to at most one entry.
 */
using System.Collections.Generic;
using RallaTo.Display;
using Microsoft.Xna.Framework.Input.Touch;

namespace Lightomania.Location.Input
{
	class LocInputRecorder : LocInputWrapper
	{
		private int _frame;

		public LocInputRecorder()
		{
			history = new List<LocInputState>(4);

			isUpdatable = true;
		}

		#region Properties

		public List<LocInputState> history { get; private set; }

		#endregion

		protected override void onUpdate()
		{
			// Counts every update, touched or not, so frame gaps in history show idle time.
			_frame++;

			if (isTouched)
			{
				var inputState = new LocInputState();
				inputState.touchPosition = touchStates[0].Position;
				inputState.frame = _frame;
				inputState.id = touchStates[0].Id;

				history.Add(inputState);
			}

		}

		public override List<TouchLocation> touchStates
		{
			get
			{
				// Reports the first touch as Moved while held and Invalid otherwise, whatever its
				// real state is.
				var state = isTouched ? TouchLocationState.Moved : TouchLocationState.Invalid;
				var list = new List<TouchLocation>();

				if(Stage.input.touchStates.Count > 0)
					list.Add(new TouchLocation(Stage.input.touchStates[0].Id, state, Stage.input.touchStates[0].Position));

				return list;
			}
		}
	}
}
