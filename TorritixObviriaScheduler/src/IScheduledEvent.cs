using static Torritix.Obviria.UserSettings.Configuration.Constants;
using System;

namespace Torritix.Obviria.Scheduler
{
    /// <summary>
    /// ICloneable lets callers copy events. TimeOfDay holds whole seconds only, because the store
    /// keeps only hours, minutes and seconds.
    /// </summary>
    public interface IScheduledEvent : ICloneable
    {
        string AppID { get; }

        int EventID { get; }

        RecurrenceType RecurrenceType { get; }

        // if defined, just use (DateTime)ExactTime and ignore the other properties
        TimeSpan TimeOfDay { get; }

        DateTime? ExactTime { get; }

        int? DayInterval { get; }

        //Day for X day of a Xth month, Ex:  15th day of the month 
        int? Day { get; }

        // The day of the week. For endpoint keep this nullable to save memory
        DayOfWeek? DayOfWeek { get; }

        /// <summary>
        /// Used together with DayOfWeek for the monthly registration that takes a week of the month
        /// and a weekday.
        /// </summary>
        WeekOfMonthOption? Week { get; }

        DateTime CreatedTime { get; }

        DateTime? LastTriggeredTime { get; }
    }
}
