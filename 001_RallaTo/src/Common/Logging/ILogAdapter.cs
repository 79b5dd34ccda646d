namespace RallaTo.Common.Logging
{
    /// <summary>
    /// Receives log messages with a sender name, level, format string and arguments.
    /// </summary>
    public interface ILogAdapter
    {
        /// <summary>
        /// Print log message.
        /// </summary>
        void print(string sender, LogLevel level, string format, object[] args);
    }
}
