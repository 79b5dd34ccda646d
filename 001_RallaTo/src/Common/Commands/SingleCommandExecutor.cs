/*
 * Keeps at most one command running: starting a new one cancels and drops the previous one, and
 * the reference is cleared when the current one completes. As a result, isCommandRunning is true
 * only for a command that has not yet finished.
 */
using System;

namespace RallaTo.Common.Commands
{
    public class SingleCommandExecutor
    {
        private IAsyncCommand _currentCommand;

        public SingleCommandExecutor()
        {
        }

        public void run(IAsyncCommand command, Action<IAsyncCommand> onComplete)
        {
            // The caller's handler is added before run, so it also sees a command that completes
            // synchronously inside execute.
            command.completeEvent += onComplete;
            run(command);
        }

        public void run(IAsyncCommand command)
        {
            stop();
            _currentCommand = command;
            _currentCommand.completeEvent += onCommandComplete;
            _currentCommand.execute();
        }

        private void onCommandComplete(IAsyncCommand obj)
        {
            if (_currentCommand != null)
            {
                disposeCommand();
            }
        }

        public void stop()
        {
            if (_currentCommand != null)
            {
                _currentCommand.cancel();
                disposeCommand();
            }
        }

        private void disposeCommand()
        {
            _currentCommand.completeEvent -= onCommandComplete;
            _currentCommand = null;
        }

        public bool isCommandRunning => _currentCommand != null;
        public IAsyncCommand currentCommand => _currentCommand;
    }
}
