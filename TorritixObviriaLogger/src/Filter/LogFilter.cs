namespace Torritix.Obviria.Logger.Filter
{
    /// <summary>
    /// Decides whether an appender writes an event.
    /// </summary>
    public abstract class LogFilter
    {
        public abstract bool Accepts(LoggingEvent loggingEvent);
    }
}
