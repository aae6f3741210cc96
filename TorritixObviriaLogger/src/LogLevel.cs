namespace Torritix.Obviria.Logger
{
    /// <summary>
    /// Severity of a logging event, lowest first.
    /// </summary>
    public enum LogLevel
    {
        Debug = 0,
        Info = 1,
        Warn = 2,
        Error = 3,
        Fatal = 4
    }
}
