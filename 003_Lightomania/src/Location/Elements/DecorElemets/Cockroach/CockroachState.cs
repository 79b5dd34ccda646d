/*
 * Base class for cockroach behaviour states, adding a cancel flag, a completion event and typed
 * access to the owning cockroach. A subclass finishes by calling dispatchCockroachComplete,
 * optionally naming the state to follow. Whoever subscribes to cockroachStateCompleteEvent decides
 * what happens next.
 */
using System;
using System.Threading;
using RallaTo.Display;
using RallaTo.Common.Utils;
using Lightomania.Location.Abstracts;

namespace Lightomania.Location.Elements.DecorElemets.Cockroach
{
    public class CockroachState : ActorState
    {

        public bool canBeCanceled { get; protected set; }

        private Action<CockroachState> ms;

        public CockroachState()
        {
        }

        /// <summary>
        /// The accessors retry a compare-exchange until ms was not replaced between the read and
        /// the swap. This means concurrent add and remove calls cannot drop each other's handlers.
        /// </summary>
        public event Action<CockroachState> cockroachStateCompleteEvent
        {
            add
            {
                Action<CockroachState> action;
                var called = ms;

                do
                {
                    action = called;
                    var value2 = (Action<CockroachState>) Delegate.Combine(action, value);
                    called = Interlocked.CompareExchange(ref ms, value2, action);
                } while (called != action);
            }
            remove
            {
                Action<CockroachState> action;
                var called = ms;

                do
                {
                    action = called;
                    var value2 = (Action<CockroachState>) Delegate.Remove(action, value);
                    called = Interlocked.CompareExchange(ref ms, value2, action);
                } while (called != action);
            }
        }

        /// <summary>
        /// nextState defaults to null, and ms itself is null while nobody has subscribed; both are
        /// handed to EventUtil.dispatch as they are.
        /// </summary>
        public void dispatchCockroachComplete(CockroachState nextState = null)
        {
            EventUtil.dispatch(ms, nextState);
        }

        /// <summary>
        /// A direct cast, so it throws InvalidCastException if the parent is not a CockroachEntity.
        /// </summary>
        public CockroachEntity cockroach { get { return (CockroachEntity)parent; } }
    }
}
