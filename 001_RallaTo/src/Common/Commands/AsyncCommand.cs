/*
 * A command contract with execute and cancel, a state of IDLE, RUNNING, COMPLETED or CANCELED, and
 * events for completion and state change.
 */
using System;

namespace RallaTo.Common.Commands
{
    public enum ExecutionState
    {
        IDLE,
        RUNNING,
        COMPLETED,
        CANCELED,
    }

    public interface IAsyncCommand
    {
        event Action<IAsyncCommand> completeEvent;
        event Action<IAsyncCommand> stateChangeEvent;

        void execute();
        void cancel();
        ExecutionState executionState { get; }
    }
}
