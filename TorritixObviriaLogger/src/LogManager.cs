using System;
using System.Collections.Generic;
using System.Reflection;
using Torritix.Obviria.Logger.Appender;

namespace Torritix.Obviria.Logger
{
    /// <summary>
    /// Hands out loggers and holds the appenders of the process. Until Configure is called,
    /// logging goes nowhere.
    /// </summary>
    public static class LogManager
    {
        #region Locals
        private static readonly object _Lock = new object();
        private static LogAppender[] _Appenders = new LogAppender[0];
        #endregion

        /// <summary>
        /// When false, exceptions passed with a message are left out of the events.
        /// </summary>
        public static bool IsExceptionEnabled { get; set; } = true;

        /// <summary>
        /// Returns the logger named after the given type.
        /// </summary>
        public static ILog GetLogger(Type type)
        {
            return new Log(type?.FullName);
        }

        /// <summary>
        /// Replaces the appenders of the process; the assembly names the configuring program.
        /// </summary>
        public static void Configure(Assembly assembly, LogAppender[] appenders)
        {
            lock (_Lock)
            {
                foreach (var appender in _Appenders)
                {
                    appender.Close();
                }

                _Appenders = appenders ?? new LogAppender[0];
            }
        }

        internal static void Write(LoggingEvent loggingEvent)
        {
            lock (_Lock)
            {
                foreach (var appender in _Appenders)
                {
                    appender.DoAppend(loggingEvent);
                }
            }
        }

        private class Log : ILog
        {
            private readonly string _name;

            public Log(string name)
            {
                _name = name;
            }

            private void Write(LogLevel level, object message, Exception exception)
            {
                Write(new LoggingEvent(_name, level, message?.ToString(), IsExceptionEnabled ? exception : null));
            }

            private static void Write(LoggingEvent loggingEvent)
            {
                LogManager.Write(loggingEvent);
            }

            public void Debug(object message) => Write(LogLevel.Debug, message, null);
            public void Debug(object message, Exception exception) => Write(LogLevel.Debug, message, exception);
            public void Info(object message) => Write(LogLevel.Info, message, null);
            public void Info(object message, Exception exception) => Write(LogLevel.Info, message, exception);
            public void Warn(object message) => Write(LogLevel.Warn, message, null);
            public void Error(object message) => Write(LogLevel.Error, message, null);
            public void Error(object message, Exception exception) => Write(LogLevel.Error, message, exception);
        }
    }
}
