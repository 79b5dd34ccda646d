/*
 * Named loggers that filter messages by level and hand them to an adapter. Each instance takes its
 * level from LoggerConfig by longest name prefix when it is built. It also registers a weak
 * reference under its name, so later setLevel calls can reach it while it lives. Messages that
 * pass accepts go to the logger's adapter, which falls back to a shared console adapter.
 */
using System;
using System.Collections.Generic;
using RallaTo.Common.Logging.Adapters;

namespace RallaTo.Common.Logging
{
    public class Logger
    {
        private static ILogAdapter _defaultAdapter;
        private static Logger _defaultLogger;

        /// <summary>
        /// Keyed by logger name, so a second logger with the same name replaces the first one's
        /// entry, and the first one then gets no level updates.
        /// </summary>
        internal static Dictionary<string, WeakReference> loggers = new Dictionary<string, WeakReference>();

        private static LogLevel _defaultLevel = LogLevel.DEBUG;
        private static readonly LoggerConfig _config = new LoggerConfig();

        private readonly string _name;
        private readonly string _sender;
        
        private ILogAdapter _adapter;
        private LogLevel _level;

        #region API

        private Logger(object sender, string loggerName)
        {
            // sender is printed in each entry, while loggerName is what level settings match
            // against.
            _sender = sender.ToString();
            _name = loggerName;
            _level = _config.getLevel(_name);
            loggers[_name] = new WeakReference(this);
        }

        public static Logger create(object sender)
        {
            // For an object sender the printed text is its ToString, and levels match the full
            // name of its type.
            return new Logger(sender, sender.GetType().FullName);
        }
        
        public static Logger create(string loggerName)
        {
            return new Logger(loggerName, loggerName);
        }

        public static Logger create<T>()
        {
            var t = typeof(T);
            // Prints the short name, such as "DataLoadingCommand", but matches levels by the full
            // name "RallaTo.Common.Commands.DataLoadingCommand".
            return new Logger(t.Name, t.FullName);
        }

        public static void trace(params object[] args)
        {
            // Static shortcut that logs at DEBUG through defaultLogger.
            defaultLogger.debug(args);
        }

        public static void setProperties(IDictionary<string, string> properties)
        {
            _config.setProperties(properties);
        }

        public static void setLevel(string loggerName, LogLevel level)
        {
            _config.setLevel(loggerName, level);
        }

        public static void setLevel<T>(LogLevel level)
        {
            _config.setLevel(typeof(T).FullName, level);
        }

        public static void setLevel(Type loggerClass, LogLevel level)
        {
            _config.setLevel(loggerClass.FullName, level);
        }

        public static ILogAdapter defaultAdapter
        {
            // Created on first use; loggers cache it in adapter on their first print, so replacing
            // it later does not reach those loggers.
            get => _defaultAdapter ?? (_defaultAdapter = new ConsoleLogAdapter());
            set => _defaultAdapter = value;
        }

        public static Logger defaultLogger
        {
            get => _defaultLogger ?? (_defaultLogger = create<Logger>());
            set => _defaultLogger = value;
        }

        public static LogLevel defaultLevel
        {
            get => _defaultLevel;
            // Used by LoggerConfig only as the last fallback when a logger is built, so changing
            // it does not change existing loggers.
            set => _defaultLevel = value;
        }

        #endregion


        public bool accepts(LogLevel value)
        {
            // Lower order means more verbose: a logger at WARN (2) accepts ERROR (3) and WARN but
            // rejects INFO (1).
            return _level.order <= value.order;
        }

        public void debug(params object[] args)
        {
            if (accepts(LogLevel.DEBUG))
            {
                // A null format makes LoggerUtil join the args with commas instead of formatting
                // them.
                print(LogLevel.DEBUG, null, args);
            }
        }

        public void debugFormat(string format, params object[] args)
        {
            if (accepts(LogLevel.DEBUG))
            {
                print(LogLevel.DEBUG, format, args);
            }
        }

        public void info(params object[] args)
        {
            if (accepts(LogLevel.INFO))
            {
                print(LogLevel.INFO, null, args);
            }
        }

        public void infoFormat(string format, params object[] args)
        {
            if (accepts(LogLevel.INFO))
            {
                print(LogLevel.INFO, format, args);
            }
        }

        public void warn(params object[] args)
        {
            if (accepts(LogLevel.WARN))
            {
                print(LogLevel.WARN, null, args);
            }
        }

        public void warnFormat(string format, params object[] args)
        {
            if (accepts(LogLevel.WARN))
            {
                print(LogLevel.WARN, format, args);
            }
        }

        public void error(params object[] args)
        {
            if (accepts(LogLevel.ERROR))
            {
                print(LogLevel.ERROR, null, args);
            }
        }

        public void errorFormat(string format, params object[] args)
        {
            if (accepts(LogLevel.ERROR))
            {
                print(LogLevel.ERROR, format, args);
            }
        }

        private void print(LogLevel logLevel, string format, object[] args)
        {
            adapter.print(_sender, logLevel, format, args);
        }

        public ILogAdapter adapter
        {
            get => _adapter ?? (_adapter = defaultAdapter);
            set => _adapter = value;
        }

        public LogLevel level
        {
            get => _level;
            // Overwritten by any later setLevel whose name prefix matches this logger.
            set => _level = value;
        }

        public string name => _name;
    }
}
