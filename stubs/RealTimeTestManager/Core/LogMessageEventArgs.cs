// Stand-in for the RTT Manager's Core library (the host, not available here): log messages.
using System;

namespace torneTec.RealTimeTesting.RealTimeTestManager.Core
{
    /// <summary>
    /// Severity of a log message.
    /// </summary>
    public enum LogLevel
    {
        INFO,
        WARNING,
        ERROR
    }

    /// <summary>
    /// One log message. The log grid binds the properties by name.
    /// </summary>
    public class LogMessageEventArgs : EventArgs
    {
        public LogMessageEventArgs(LogLevel logLevel, string module, DateTime time, string board, string sequence, string message)
        {
            this.LogLevel = logLevel;
            this.Module = module;
            this.Time = time;
            this.Board = board;
            this.Sequence = sequence;
            this.Message = message;
        }

        public LogLevel LogLevel { get; }

        public string Module { get; }

        public DateTime Time { get; }

        public string Board { get; }

        public string Sequence { get; }

        public string Message { get; }
    }
}
