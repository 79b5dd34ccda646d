/*
 * Runs added commands one after another as a single command: each child starts only after the
 * previous one raises completeEvent, and the queue completes once the list is empty. Children are
 * removed from the list as they start, so the list holds only those still waiting. Cancelling the
 * queue cancels the running child and stops the chain.
 */
using System;
using System.Collections.Generic;
using RallaTo.Display;

namespace RallaTo.Common.Commands
{
    public class CommandQueue : AsyncCommandBase
    {
        private IAsyncCommand _currentCommand;
        private bool _started;
        private bool _canceled;
        private bool _completed;

        private readonly List<IAsyncCommand> _commands = new List<IAsyncCommand>();

        public CommandQueue()
        {
        }

        protected override void onExecute()
        {
            if (_started)
            {
                throw new Exception("Command is already executed.");
            }

            _started = true;

            if (_commands.Count > 0)
            {
                executeCurrentCommand();
            }
            else
            {
                // With nothing to run, completion is handed to Stage.addEvent instead of being
                // called inside execute.
                Stage.addEvent(completeQueue);
            }
        }

        public void add(IAsyncCommand command)
        {
            if (command == null)
            {
                throw new NullReferenceException();
            }

            _commands.Add(command);
        }

        private void executeCurrentCommand()
        {
            _currentCommand = _commands[0];
            _commands.RemoveAt(0);
            // Subscribing before execute catches a child that completes synchronously; in that
            // case the next child starts from inside this call.
            _currentCommand.completeEvent += onCommandComplete;
            _currentCommand.execute();
        }

        private void onCommandComplete(IAsyncCommand asyncCommand)
        {
            clearCurrentCommand();

            if (_commands.Count > 0)
            {
                executeCurrentCommand();
            }
            else
            {
                completeQueue();
            }
        }

        private void completeQueue()
        {
            _started = false;
            _completed = true;
            complete();
        }

        protected override void onCancel()
        {
            _started = false;
            _canceled = true;
            if (_currentCommand != null)
            {
                // For AsyncCommandBase children, cancel raises no completeEvent, so
                // onCommandComplete does not run and no further child starts.
                _currentCommand.cancel();
            }
        }

        private void clearCurrentCommand()
        {
            _currentCommand.completeEvent -= onCommandComplete;
            _currentCommand = null;
        }

        public List<IAsyncCommand> commands => _commands;
        public bool started => _started;
        public bool canceled => _canceled;
        public bool completed => _completed;
    }
}
