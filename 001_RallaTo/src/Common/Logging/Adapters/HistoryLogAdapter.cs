/*
 * Wraps another log adapter: each entry is passed on to it, and is also formatted and kept in a
 * ring of the last 200 entries. Printing and reading the history take the same lock, so the
 * forwarded print and the stored copy happen together.
 */
using System.Text;

namespace RallaTo.Common.Logging.Adapters
{
    public class HistoryLogAdapter : ILogAdapter
    {
        private const int HISTORY_LENGTH = 200;
        private const int MAX_CHARS = 1024;

        private int _historyHead;
        private ILogAdapter _outputAdapter;
        private readonly object _lock = new object();

        private StringBuilder _stringBuilder = new StringBuilder(MAX_CHARS);
        private readonly string[] _history = new string[HISTORY_LENGTH];

        public HistoryLogAdapter(ILogAdapter outputAdapter)
        {
            this._outputAdapter = outputAdapter;
        }

        #region ILogAdapter

        public void print(string sender, LogLevel level, string format, object[] args)
        {
            lock (_lock)
            {
                _outputAdapter.print(sender, level, format, args);
                LoggerUtil.printData(_stringBuilder, sender, level, format, args);
                addToHistory(_stringBuilder.ToString());
            }
        }

        #endregion

        private void addToHistory(string message)
        {
            // _historyHead is the next slot to write; when it reaches 200 it wraps to 0, and the
            // oldest entry is overwritten.
            _history[_historyHead] = message;
            _historyHead++;
            if (_historyHead == _history.Length)
            {
                _historyHead = 0;
            }
        }

        public string getHistory()
        {
            lock (_lock)
            {
                var data = string.Empty;
                var index = _historyHead;
                var numItems = _history.Length;
                for (var i = 0; i < numItems; i++)
                {
                    index--;
                    if (index < 0)
                    {
                        index += numItems;
                    }

                    var logMessage = _history[index];
                    if (logMessage == null)
                    {
                        // Reading runs newest first, and a null slot means the ring is not yet
                        // full: after 3 entries head is 3, so slots 2, 1 and 0 are read, then slot
                        // 199 is null and the loop stops.
                        break;
                    }

                    data += (logMessage + "\n");
                }

                return data;
            }
        }
    }
}
