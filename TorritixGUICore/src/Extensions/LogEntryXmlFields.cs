/*
 * Fixed XML names for log entries and their fields.
 */
namespace Torritix.GUI.Core.Extensions
{
    public static class LogEntryXmlFields
    {
        /// <summary>
        /// XML names are case-sensitive, so the capitalized element names and lower-case field
        /// names must be used exactly as written.
        /// </summary>
        public const string LOG_ENTRIES = "LogEntries";
        public const string LOG_VERSION = "version";
        public const string APP_NAME = "appname";
        public const string APP_VERSION = "appversion";
        public const string LOG_ENTRY = "LogEntry";
        public const string LEVEL = "level";
        public const string TIME_STAMP = "timestamp";
        public const string SOURCE = "source";
        public const string MESSAGE = "message";
        public const string TRACE = "trace";
        public const string DATA = "data";
    }
}
