/*
 * Checks Scheduler's recurrence arithmetic on a local IScheduledEvent, and its persistence of
 * registered events to an XML file. FindNearestPreviousRecurrence is called statically with an
 * event and a reference time, with cases for weekly, every-number-of-days and
 * last-weekday-of-month rules. The persistence test registers and removes events on one scheduler
 * and disposes it. It then reads the file directly and opens a second scheduler on the same path
 * to see what was reloaded.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Torritix.Obviria.Scheduler;
using Torritix.Obviria.UserSettings.Configuration;
using Xunit;

namespace Torritix.Tests
{
    public class SchedulerTests
    {
        [Fact]
        public void NearestPreviousRecurrenceFollowsEachRecurrenceRule()
        {
            var at10 = new TimeSpan(10, 0, 0);
            var weekly = new Event { RecurrenceType = RecurrenceType.Weekly, DayOfWeek = DayOfWeek.Friday, TimeOfDay = at10 };
            // The reference time is Wednesday the 16th at noon, and the latest Friday at 10:00
            // before it is the 11th.
            Assert.Equal(new DateTime(2026, 12, 11, 10, 0, 0), Scheduler.FindNearestPreviousRecurrence(weekly, new DateTime(2026, 12, 16, 12, 0, 0)));

            var everyThreeDays = new Event { RecurrenceType = RecurrenceType.EveryNumberOfDays, DayInterval = 3, TimeOfDay = at10, CreatedTime = new DateTime(2026, 12, 10, 14, 0, 0) };
            // Counting every three days from the creation day, the 10th, gives the 13th and the
            // 16th; at noon on the 15th, the 13th at 10:00 is the latest of these.
            Assert.Equal(new DateTime(2026, 12, 13, 10, 0, 0), Scheduler.FindNearestPreviousRecurrence(everyThreeDays, new DateTime(2026, 12, 15, 12, 0, 0)));

            // Last triggered on the last Friday of November; the last Friday of December is the 25th.
            var lastFriday = new Event { RecurrenceType = RecurrenceType.Monthly, Week = Constants.WeekOfMonthOption.Last, DayOfWeek = DayOfWeek.Friday, TimeOfDay = at10, LastTriggeredTime = new DateTime(2026, 11, 27, 10, 0, 0) };
            // At 09:00 on the 25th, that day's 10:00 slot has not come yet, so the result is the
            // previous trigger.
            Assert.Equal(lastFriday.LastTriggeredTime, Scheduler.FindNearestPreviousRecurrence(lastFriday, new DateTime(2026, 12, 25, 9, 0, 0)));
            // At 11:00, the expected result is the reference instant itself, not the 10:00 slot of
            // that day.
            Assert.Equal(new DateTime(2026, 12, 25, 11, 0, 0), Scheduler.FindNearestPreviousRecurrence(lastFriday, new DateTime(2026, 12, 25, 11, 0, 0)));
        }

        [Fact]
        public void EventsArePersistedPerApplicationAndReloadedByANewScheduler()
        {
            // A fresh file name for each run, so no events from an earlier run are reloaded.
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
            using (var scheduler = Scheduler.CreateScheduler(path))
            {
                scheduler.RegisterOneTimeEvent("App", 1, DateTime.Now.AddDays(1));
                scheduler.RegisterWeeklyEvent("App", 2, DayOfWeek.Monday, new TimeSpan(8, 30, 0));
                // Event id 2 is registered for two applications, so an event is identified by the
                // pair of AppID and EventID.
                scheduler.RegisterWeeklyEvent("Other", 2, DayOfWeek.Friday, new TimeSpan(9, 0, 0));
                ((Scheduler)scheduler).UpdateLastTriggeredTime("App", 2, DateTime.Now);
                // Deregistering App's event 2 must report success and leave Other's event 2 in
                // place.
                Assert.True(scheduler.DeregisterEvent("App", 2));
            }

            // Reads the stored XML once the first scheduler is disposed: one Event element per
            // remaining event, in registration order.
            var stored = XDocument.Load(path).Descendants("Event").Select(e => $"{e.Element("AppID").Value}/{e.Element("EventID").Value}/{e.Element("RecurrenceType").Value}");
            Assert.Equal(new[] { "App/1/OneTimeOnly", "Other/2/Weekly" }, stored);
            using (var scheduler = Scheduler.CreateScheduler(path))
            {
                // Single fails the test unless exactly one event was reloaded for Other.
                var other = scheduler.GetEvents("Other").Single();
                Assert.Equal(DayOfWeek.Friday, other.DayOfWeek);
                Assert.Equal(new TimeSpan(9, 0, 0), other.TimeOfDay);
                // The trigger time was set on App's event 2, so Other's reloaded event has none.
                Assert.Null(other.LastTriggeredTime);
            }
        }

        /// <summary>
        /// A minimal IScheduledEvent for the recurrence test; Clone copies every property, and all
        /// of them are value types or strings.
        /// </summary>
        private sealed class Event : IScheduledEvent
        {
            public string AppID { get; set; }
            public int EventID { get; set; }
            public RecurrenceType RecurrenceType { get; set; }
            public TimeSpan TimeOfDay { get; set; }
            public DateTime? ExactTime { get; set; }
            public int? DayInterval { get; set; }
            public int? Day { get; set; }
            public DayOfWeek? DayOfWeek { get; set; }
            public Constants.WeekOfMonthOption? Week { get; set; }
            public DateTime CreatedTime { get; set; }
            public DateTime? LastTriggeredTime { get; set; }

            public object Clone()
            {
                return MemberwiseClone();
            }
        }
    }
}
