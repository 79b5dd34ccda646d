/*
 * Funnels unhandled errors into one path: initialize installs a global handler and, outside dev
 * mode, a stage handler, and both call handleError, differing only in the async flag. handleError
 * logs the error and sends it to analytics, then in debug or dev mode writes a log file and
 * reports it with the app log, and otherwise throws the exception again. dump writes and sends
 * arbitrary data through the same reporter setup.
 */
using RallaTo.Common.Logging;
using RallaTo.Display;
using RallaTo.Projects.Debug;

using System;

namespace Lightomania.Services
{
    public class ErrorService : Abstracts.AppContext
    {
        private static readonly Logger _logger = Logger.create<ErrorService>();

        public ErrorService()
        {
        }

        public void initialize()
        {
            ErrorHandler.globalAction = onGlobalError;

            if (!app.isDevMode)
            {
                Stage.exceptionHandler = onStageError;
            }
            else
            {
                // In dev mode no stage handler is installed, so stage exceptions do not reach
                // handleError at all.
                Stage.exceptionHandler = null;
            }
        }

        private void onGlobalError(Exception exception)
        {
            handleError(exception, false);
        }

        private void onStageError(Exception exception)
        {
            handleError(exception, true);
        }

        private void handleError(Exception exception, Boolean @async)
        {
            _logger.error(exception.Message);
            app.analytics.logError(exception);

            // Only debug and dev builds carry on after an error; in other builds the exception is
            // thrown again after analytics has recorded it.
            if (app.isDebugMode || app.isDevMode)
            {
                String log = app.getLog();
                ErrorHandler.logException(exception, log);

                getReporter(@async).sendException(exception, log);
            }
            else
            {
                throw exception;
            }
        }

        public void dump(String dumpData)
        {
            // Unlike handleError, dump writes and sends in every mode.
            ErrorHandler.writeLogFile("dump", dumpData);

            getReporter().sendDump(dumpData);
        }

        /// <summary>
        /// The async flag does not affect the result, so every path gets a new reporter. Its service
        /// address and account come from environment variables; with no address nothing is sent.
        /// </summary>
        private JiraErrorReporter getReporter(Boolean async = true)
        {
            return new JiraErrorReporter
            {
                serviceUrl = Environment.GetEnvironmentVariable("LIGHTOMANIA_ERROR_REPORT_URL") ?? String.Empty,
                username = Environment.GetEnvironmentVariable("LIGHTOMANIA_ERROR_REPORT_USER") ?? String.Empty,
                password = Environment.GetEnvironmentVariable("LIGHTOMANIA_ERROR_REPORT_PASSWORD") ?? String.Empty,
                projectId = Environment.GetEnvironmentVariable("LIGHTOMANIA_ERROR_REPORT_PROJECT") ?? String.Empty,
                assigneeId = Environment.GetEnvironmentVariable("LIGHTOMANIA_ERROR_REPORT_ASSIGNEE") ?? String.Empty,
            };
        }
    }
}
