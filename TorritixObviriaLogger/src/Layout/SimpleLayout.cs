/*
 * Default layout for appenders without one; writes neither exception nor timestamp.
 */
namespace Torritix.Obviria.Logger.Layout
{
    /// <summary>
    /// "LEVEL - message".
    /// </summary>
    public class SimpleLayout : LogLayout
    {
        public override string Format(LoggingEvent loggingEvent)
        {
            // A Warn event with message "disk full" gives "WARN - disk full".
            return loggingEvent.Level.ToString().ToUpperInvariant() + " - " + loggingEvent.Message;
        }
    }
}
