using System.Collections.Generic;
using RallaTo.Common.Collections;

namespace RallaTo.Common.Events
{
	/// <summary>
	/// Listener list shared by the EventSender variants. A listener added during dispatch is
	/// called in the same dispatch. Adding a listener twice keeps one entry.
	/// </summary>
	public class EventSenderBase<T> where T : class
	{
		protected readonly List<T> listeners = new List<T>();
		protected MutableListIterator<T> iterator;
		protected bool isDispatchingPhase;
		protected bool isPropagationTerminated;

		public void addListener(T listener)
		{
			if (!listeners.Contains(listener))
				listeners.Add(listener);
		}
	}
}
