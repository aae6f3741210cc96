using Torritix.Obviria.UserSettings.Configuration;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Torritix.Obviria.Scheduler.Storage
{
    /// <summary>
    /// Scheduled event as stored in the events XML file
    /// </summary>
    [Serializable()]
    public sealed class EventNode
    {
        /// <summary>
        /// ID of application that registered the event.
        /// </summary>
        public String AppID { get; set; }

        /// <summary>
        /// ID of the event.
        /// </summary>
        public int EventID { get; set; }

        /// <summary>
        /// Hour at which the event must be fired 
        /// </summary>
        public int Hour { get; set; }

        /// <summary>
        /// Minute at which the event must be fired 
        /// </summary>
        public int Minute { get; set; }

        /// <summary>
        /// Second at which the event must be fired 
        /// </summary>
        public int Second { get; set; }

        /// <summary>
        /// Recurrence type of the event.
        /// </summary>
        public RecurrenceType RecurrenceType { get; set; }

        /// <summary>
        /// Exact time for one time events.
        /// </summary>
        public DateTime? ExactTime { get; set; }

        /// <summary>
        /// Day Interval for 'Every Number of Days' events.
        /// </summary>
        public int? DayInterval { get; set; }

        /// <summary>
        /// Day for 'Monthly' events.
        /// </summary>
        public int? Day { get; set; }

        /// <summary>
        /// Week of Month for 'Monthly' events.
        /// </summary>
        public Constants.WeekOfMonthOption? Week { get; set; }

        /// <summary>
        /// Day of Week for 'Monthly', 'Weekly' events.
        /// </summary>
        public DayOfWeek? DayOfWeek { get; set; }

        /// <summary>
        /// Time at which this event was created.
        /// </summary>
        public DateTime CreateTime { get; set; }

        /// <summary>
        /// Last triggered time of this event. Will be set to null if
        /// no last trigger time is available.
        /// </summary>
        public DateTime? LastTriggeredTime { get; set; }
    }

    /// <summary>
    /// XML File containing scheduled events
    /// </summary>
    [Serializable()]
    public sealed class TorritixSchedulerXml
    {
        /// <summary>
        /// Event List
        /// </summary>
        [XmlArray("EventList"), XmlArrayItem(typeof(EventNode), ElementName = "Event")]
        public List<EventNode> EventList
        {
            get;
            set;
        }
    }
}
