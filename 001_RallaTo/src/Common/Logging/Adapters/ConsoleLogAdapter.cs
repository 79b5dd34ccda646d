/*
 * Writes each log entry to the console: LoggerUtil formats it into a reused StringBuilder, which
 * is then copied into a fixed char buffer.
 */
using System;
using System.Text;

namespace RallaTo.Common.Logging.Adapters
{
    public class ConsoleLogAdapter : ILogAdapter
    {
        private const int MAX_CHARS = 1024;
        
        private readonly StringBuilder _stringBuilder = new StringBuilder(MAX_CHARS);
        private readonly char[] _buffer = new char[MAX_CHARS];

        public ConsoleLogAdapter()
        {
        }

        #region ILogAdapter

        public void print(string sender, LogLevel level, string format, object[] args)
        {
            LoggerUtil.printData(_stringBuilder, sender, level, format, args);
            // Entries longer than 1024 characters are cut to their first 1024.
            var len = Math.Min(_stringBuilder.Length, _buffer.Length);
            _stringBuilder.CopyTo(0, _buffer, 0, len);
            Console.WriteLine(_buffer, 0, len);
        }

        #endregion
    }
}
