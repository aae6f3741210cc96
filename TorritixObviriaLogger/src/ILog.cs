using System;

namespace Torritix.Obviria.Logger
{
    /// <summary>
    /// A named logger. Every call is handed to the appenders configured through LogManager.
    /// </summary>
    public interface ILog
    {
        void Debug(object message);
        void Debug(object message, Exception exception);
        void Info(object message);
        void Info(object message, Exception exception);
        void Warn(object message);
        void Error(object message);
        void Error(object message, Exception exception);
    }
}
