/*
 * Base for commands that finish later: execute moves the state to RUNNING and calls the subclass's
 * onExecute, and the subclass later calls complete. Every state change goes through the
 * executionState setter, which raises stateChangeEvent and, only on COMPLETED, completeEvent as
 * well. Both complete and cancel end by clearing all handlers and the context, so a finished or
 * cancelled command keeps no listeners. Setting a context ties the command's life to it: if the
 * context is disposed while the command runs, the command cancels itself.
 */
using System;
using RallaTo.Common.Interfaces;
using RallaTo.Common.Utils;
using RallaTo.Display;

namespace RallaTo.Common.Commands
{
    public abstract class AsyncCommandBase : IAsyncCommand
    {
        private ExecutionState _executionState;

        public event Action<IAsyncCommand> completeEvent;

        public event Action<IAsyncCommand> stateChangeEvent;

        public void execute()
        {
            executionState = ExecutionState.RUNNING;
            onExecute();
        }

        protected void complete()
        {
            // The state is set before dispose so completeEvent handlers still run; in the reverse
            // order they would be cleared first.
            executionState = ExecutionState.COMPLETED;
            dispose();
        }

        public void cancel()
        {
            // Cancelling never raises completeEvent, only stateChangeEvent; onCancel runs after
            // the state change, so subclasses already see isCanceled as true.
            executionState = ExecutionState.CANCELED;
            onCancel();
            dispose();
        }

        private void dispose()
        {
            completeEvent = null;
            stateChangeEvent = null;
            context = null;
        }

        protected abstract void onExecute();

        protected virtual void onCancel()
        {
        }

        public AsyncCommandBase onComplete(Action<IAsyncCommand> onComplete)
        {
            completeEvent += onComplete;
            return this;
        }

        public ExecutionState executionState
        {
            get => _executionState;
            private set
            {
                // Setting the state it already has raises no event.
                if (_executionState != value)
                {
                    _executionState = value;
                    EventUtil.dispatch(stateChangeEvent, this);
                    if (_executionState == ExecutionState.COMPLETED)
                    {
                        EventUtil.dispatch(completeEvent, this);
                    }
                }
            }
        }

        public bool isCanceled => _executionState == ExecutionState.CANCELED;
        public bool isCompleted => _executionState == ExecutionState.COMPLETED;
        public bool isRunning => _executionState == ExecutionState.RUNNING;
        public bool isIdle => _executionState == ExecutionState.IDLE;

        private IDisposableContext _context;

        private void onContextDisposed(IDisposableContext obj)
        {
            if (isRunning)
            {
                cancel();
            }
        }

        public IDisposableContext context
        {
            set
            {
                if (_context != null)
                {
                    _context.disposeEvent -= onContextDisposed;
                }

                _context = value;

                if (_context != null)
                {
                    _context.disposeEvent += onContextDisposed;
                }
            }
            get => _context;
        }
    }
}
