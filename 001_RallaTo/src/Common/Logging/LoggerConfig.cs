/*
 * Holds level settings keyed by logger-name prefix and applies them both to loggers built later
 * and to live ones. setLevel first drops settings for longer names under the same prefix, so the
 * new setting wins for that whole branch. It then pushes the level to every live logger whose name
 * starts with that prefix.
 */
using System;
using System.Collections.Generic;

namespace RallaTo.Common.Logging
{
    internal class LoggerConfig
    {
        private readonly Dictionary<string, LogLevel> _properties = new Dictionary<string, LogLevel>();

        public LoggerConfig()
        {
        }

        public void setProperties(IDictionary<string, string> properties)
        {
            foreach (var entry in properties)
            {
                // Each value must be a level name such as "warn"; any other value throws from
                // LogLevel.getLevel.
                setLevel(entry.Key, LogLevel.getLevel(entry.Value));
            }
        }

        public void setLevel(string loggerName, LogLevel level)
        {
            overrideRecords(loggerName, level);
            applyLevel(loggerName, level);
        }

        private void overrideRecords(string loggerName, LogLevel level)
        {
            var keys = new List<string>(_properties.Keys);
            foreach (var key in keys)
            {
                // Matching is a plain string prefix: setting "RallaTo.Common" removes both
                // "RallaTo.Common.Commands" and "RallaTo.CommonX".
                if (key.StartsWith(loggerName, StringComparison.Ordinal))
                {
                    _properties.Remove(key);
                }
            }

            _properties[loggerName] = level;
        }

        private void applyLevel(string loggerName, LogLevel level)
        {
            foreach (var weakReference in Logger.loggers.Values)
            {
                // Loggers that have already been collected are skipped.
                if(!weakReference.IsAlive)
                {
                    continue;
                }
                
                var logger = (Logger) weakReference.Target;
                if (logger.name.StartsWith(loggerName, StringComparison.Ordinal))
                {
                    logger.level = level;
                }
            }
        }

        public LogLevel getLevel(string loggerName)
        {
            var currentLength = 0;
            LogLevel level = null;
            foreach (var it in _properties)
            {
                var key = it.Key;
                // For "RallaTo.Common.Logging.Logger", a key "RallaTo.Common" beats a key
                // "RallaTo".
                if (key.Length > currentLength && loggerName.StartsWith(key))
                {
                    level = it.Value;
                    currentLength = key.Length;
                }
            }

            if (level == null)
            {
                // "root" is the fallback when no key prefixes the name; if it is absent too,
                // Logger.defaultLevel is used.
                bool found = _properties.TryGetValue("root", out level);
                if (!found)
                {
                    level = Logger.defaultLevel;
                }
            }

            return level;
        }
    }
}
