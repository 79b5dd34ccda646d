/*
 * Collects actions and runs them in one batch when invoke is called, then empties the batch.
 * Adding an action that is already queued does nothing. Actions added while a batch runs go to a
 * second list and are moved in for the next invoke, so the running loop never sees its list
 * change.
 */
using System;
using System.Collections.Generic;

namespace RallaTo.Common.Events
{
    public class DelayedActionsInvoker
    {
        private bool _isIterationPhase;
        private readonly object _lock = new object();

        private readonly List<Action> _actions = new List<Action>();
        private readonly List<Action> _addedActions = new List<Action>();
 
        public DelayedActionsInvoker()
        {
        }

        public void add(Action action)
        {
            if (action == null)
            {
                return;
            }

            lock (_lock)
            {
                // The lock is re-entrant for the invoking thread, so an action that calls add ends
                // up here; an action A re-adding itself is queued for the next invoke.
                if (_isIterationPhase)
                {
                    if (!_addedActions.Contains(action))
                    {
                        _addedActions.Add(action);
                    }
                }
                else
                {
                    if (!_actions.Contains(action))
                    {
                        _actions.Add(action);
                    }
                }
            }
        }

        public void invoke()
        {
            lock (_lock)
            {
                _isIterationPhase = true;
                try
                {
                    foreach (var action in _actions)
                    {
                        // If an action throws, finally still clears the list, so the rest of this
                        // batch is dropped.
                        action();
                    }
                }
                finally
                {
                    _actions.Clear();

                    if (_addedActions.Count > 0)
                    {
                        _actions.AddRange(_addedActions);
                        _addedActions.Clear();
                    }

                    _isIterationPhase = false;
                }
            }
        }
    }
}
