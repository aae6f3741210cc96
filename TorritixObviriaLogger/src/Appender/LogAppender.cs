using System.Collections.Generic;
using System.Linq;
using Torritix.Obviria.Logger.Filter;
using Torritix.Obviria.Logger.Layout;

namespace Torritix.Obviria.Logger.Appender
{
    /// <summary>
    /// Writes the events that pass all of its filters, formatted by its layout.
    /// </summary>
    public abstract class LogAppender
    {
        public LogLayout Layout { get; set; }

        public List<LogFilter> FilterList { get; } = new List<LogFilter>();

        internal void DoAppend(LoggingEvent loggingEvent)
        {
            if (FilterList.All(f => f.Accepts(loggingEvent)))
            {
                Append((Layout ?? new SimpleLayout()).Format(loggingEvent));
            }
        }

        /// <summary>
        /// Writes one formatted event.
        /// </summary>
        protected abstract void Append(string text);

        /// <summary>
        /// Releases what the appender holds.
        /// </summary>
        public virtual void Close()
        {
        }
    }
}
