using System;

namespace Torritix.Obviria.Logger.Layout
{
    /// <summary>
    /// Formats each event with the function it is given.
    /// </summary>
    public class PatternLayout : LogLayout
    {
        private readonly Func<LoggingEvent, string> _pattern;

        public PatternLayout(Func<LoggingEvent, string> pattern)
        {
            _pattern = pattern;
        }

        public override string Format(LoggingEvent loggingEvent)
        {
            return _pattern(loggingEvent);
        }
    }
}
