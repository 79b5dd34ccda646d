/*
 * Helpers shared by log adapters and loggers: one formats a single entry into a StringBuilder, and
 * the other logs an exception's chain of messages.
 */
using System;
using System.Text;
using RallaTo.Common.Utils;
using RallaTo.Display;

namespace RallaTo.Common.Logging
{
    internal static class LoggerUtil
    {
        private static readonly DateTime _startupTime = DateTime.UtcNow;

        public static void printData(StringBuilder stringBuilder, object sender, LogLevel level, string format, object[] args)
        {
            // Milliseconds since _startupTime, which is set when this class's static fields
            // initialize; the 0.001 factor turns them into seconds for printing.
            var elapsedTimeInMilliseconds = (int)(DateTime.UtcNow - _startupTime).TotalMilliseconds;
            stringBuilder.Clear()
                .AppendNum(Stage.tick, 0, '0', 10u)
                .Append(':')
                .AppendNum(elapsedTimeInMilliseconds * 0.001f, 3u, 0, '0', false)
                .Append(' ')
                .Append(level.displayName)
                .Append(": [")
                .Append(sender)
                .Append("] - ");

            if (format != null)
            {
                stringBuilder.AppendFormat(format, args);
            }
            else
            {
                for (var i = 0; i < args.Length; i++)
                {
                    // Without a format, args are joined with commas: ("a", 5) gives "a, 5".
                    stringBuilder.Append(i <= 0 ? string.Empty : ", ").Append(args[i]);
                }
            }
        }

        public static void logExceptionMessages(this Logger logger, Exception exception)
        {
            // The outer message is logged first, then each inner exception as "caused by: ...",
            // from outermost to innermost.
            for (var e = exception; e != null; e = e.InnerException)
            {
                if (e == exception)
                {
                    logger.error(e.Message);
                }
                else
                {
                    logger.errorFormat("caused by: {0}", e.Message);
                }
            }
        }
    }
}
