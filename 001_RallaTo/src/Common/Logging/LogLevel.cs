/*
 * Enum-like class with four fixed levels, each with a name, an order from 0 to 3 and a display
 * name, also registered by name for lookup from strings.
 */
using System.Collections.Generic;
using RallaTo.Common.Errors;

namespace RallaTo.Common.Logging
{
    public class LogLevel
    {
        /// <summary>
        /// Must stay above the level fields: static initializers run in text order, and addEnum
        /// needs the map to exist already.
        /// </summary>
        private static Dictionary<string, LogLevel> _enumMap = new Dictionary<string, LogLevel>();
        private static bool _constructed;

        public static readonly LogLevel DEBUG = addEnum("debug", 0, "DEBUG");
        public static readonly LogLevel INFO = addEnum("info", 1, "INFO");
        public static readonly LogLevel WARN = addEnum("warn", 2, "WARN");
        public static readonly LogLevel ERROR = addEnum("error", 3, "ERROR");

        private readonly string _name;
        private string _displayName;
        private int _order;

        public LogLevel(string name, int order, string displayName)
        {
            // The static constructor body runs after all field initializers, so only the four
            // fields get built; any later call, even one that triggers type initialization,
            // throws.
            if (_constructed)
            {
                throw new EnumInstantiationError();
            }

            this._name = name;
            this._order = order;
            this._displayName = displayName;
        }

        private static LogLevel addEnum(string name, int order, string displayName)
        {
            var enumElement = new LogLevel(name, order, displayName);
            _enumMap[name] = enumElement;
            return enumElement;
        }

        public static LogLevel getLevel(string name)
        {
            // Unknown names throw KeyNotFoundException from the dictionary indexer.
            return _enumMap[name];
        }

        static LogLevel()
        {
            _constructed = true;
        }

        public string name => _name;
        public int order => _order;
        public object displayName => _displayName;

        public string toString()
        {
            return "LogLevel[" + _name + "]";
        }
    }
}
