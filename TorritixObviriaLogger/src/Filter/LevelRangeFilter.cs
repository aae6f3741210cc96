namespace Torritix.Obviria.Logger.Filter
{
    /// <summary>
    /// Passes the events from LogLevelMin up to LogLevelMax.
    /// </summary>
    public class LevelRangeFilter : LogFilter
    {
        public LogLevel LogLevelMin { get; set; } = LogLevel.Debug;
        public LogLevel LogLevelMax { get; set; } = LogLevel.Fatal;

        public override bool Accepts(LoggingEvent loggingEvent)
        {
            return loggingEvent.Level >= LogLevelMin && loggingEvent.Level <= LogLevelMax;
        }
    }
}
