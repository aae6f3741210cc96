namespace Torritix.Obviria.Logger.Layout
{
    /// <summary>
    /// Turns an event into the text an appender writes.
    /// </summary>
    public abstract class LogLayout
    {
        /// <summary>
        /// False when the layout writes the exception itself; true lets the appender leave it out.
        /// </summary>
        public bool IgnoresException { get; set; } = true;

        public abstract string Format(LoggingEvent loggingEvent);
    }
}
