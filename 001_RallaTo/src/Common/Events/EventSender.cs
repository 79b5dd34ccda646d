/*
 * Dispatchers for listeners taking zero, one or two arguments, built on EventSenderBase. Each
 * dispatch walks the listeners through a MutableListIterator and calls each one it yields until
 * the iterator ends or isPropagationTerminated is set. isDispatchingPhase is marked for the
 * duration of the walk.
 */
using System;
using RallaTo.Common.Collections;

namespace RallaTo.Common.Events
{
    public class EventSender : EventSenderBase<Action>
    {
        public EventSender()
        {
        }

        public void dispatch()
        {
            isDispatchingPhase = true;
            // Reset at the start so a stop set during an earlier dispatch does not block this one.
            isPropagationTerminated = false;
            iterator = new MutableListIterator<Action>(listeners);
            // The flag is checked before each listener, so a listener that sets it stops every
            // listener after itself.
            while (!isPropagationTerminated && iterator.MoveNext())
            {
                iterator.Current();
            }

            isDispatchingPhase = false;
        }
    }
    
    public class EventSender<T> : EventSenderBase<Action<T>>
    {
        public EventSender()
        {
        }

        public void dispatch(T param)
        {
            isDispatchingPhase = true;
            isPropagationTerminated = false;
            iterator = new MutableListIterator<Action<T>>(listeners);
            while (!isPropagationTerminated && iterator.MoveNext())
            {
                iterator.Current(param);
            }

            isDispatchingPhase = false;
        }
    }

    public class EventSender<T1, T2> : EventSenderBase<Action<T1, T2>>
    {
        public EventSender()
        {
        }

        public void dispatch(T1 param1, T2 param2)
        {
            isDispatchingPhase = true;
            isPropagationTerminated = false;
            iterator = new MutableListIterator<Action<T1, T2>>(listeners);
            while (!isPropagationTerminated && iterator.MoveNext())
            {
                iterator.Current(param1, param2);
            }

            isDispatchingPhase = false;
        }
    }
}
