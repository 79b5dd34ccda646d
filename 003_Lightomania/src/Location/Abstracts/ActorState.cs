/*
 * Base for states that are components of an actor and notify subscribers when they finish. The
 * event wraps a private delegate, and dispatchComplete passes that delegate and this state to
 * EventUtil.dispatch.
 */
using System;
using Lightomania.Location.Elements;
using Lightomania.Utils;
using RallaTo.Common.Utils;

namespace Lightomania.Location.Abstracts
{
	public class ActorState : LocController
	{
		public event Action<ActorState> completeEvent
		{
			add { _completeEvent += value; }
			remove { _completeEvent -= value; }
		}

		private Action<ActorState> _completeEvent;

		public ActorState()
		{

		}

		public void dispatchComplete()
		{
			EventUtil.dispatch(_completeEvent, this);
		}

		public ActorEntity actor
		{
			// The cast throws InvalidCastException when the parent is not an ActorEntity.
			get { return (ActorEntity)parent; }
		}

	}
}
