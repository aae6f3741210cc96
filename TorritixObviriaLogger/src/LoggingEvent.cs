/*
 * Carries one log call's logger name, level, message and exception to the appenders, unchanged
 * after construction.
 */
using System;

namespace Torritix.Obviria.Logger
{
    /// <summary>
    /// One message handed to the appenders.
    /// </summary>
    public class LoggingEvent
    {
        public LoggingEvent(string loggerName, LogLevel level, string message, Exception exceptionObject)
        {
            LoggerName = loggerName;
            Level = level;
            Message = message;
            // Null when no exception was passed or when LogManager.IsExceptionEnabled is false.
            ExceptionObject = exceptionObject;
            // Local time at construction, taken before any filter or appender runs.
            Timestamp = DateTime.Now;
        }

        public string LoggerName { get; private set; }
        public LogLevel Level { get; private set; }
        public string Message { get; private set; }
        public Exception ExceptionObject { get; private set; }
        public DateTime Timestamp { get; private set; }
    }
}
