using System;
using System.IO;
using System.Threading;
using Torritix.Obviria.Scheduler;

namespace Torritix.Examples
{
    /// <summary>
    /// Creates a scheduler on a data folder, registers a one-time and a weekly event, lists them,
    /// deregisters the one-time event, prints the XML store and the next occurrences of what is
    /// left, then starts the timer and waits for SchedulerTimerFired once.
    /// </summary>
    public static class SchedulerExample
    {
        private const string APP_ID = "SchedulerExample";

        public static int Main(string[] args)
        {
            if (args.Length != 1)
            {
                Console.WriteLine("Usage: SchedulerExample.exe <data folder>");
                return 1;
            }

            Directory.CreateDirectory(args[0]);
            string store = Path.Combine(args[0], "ScheduleStore.xml");
            using (IScheduler scheduler = Scheduler.CreateScheduler(store))
            using (var fired = new ManualResetEventSlim())
            {
                scheduler.RegisterOneTimeEvent(APP_ID, 1, DateTime.Now.AddHours(1));
                scheduler.RegisterWeeklyEvent(APP_ID, 2, DayOfWeek.Monday, new TimeSpan(9, 30, 0));
                Console.WriteLine("Registered events:");
                foreach (IScheduledEvent evt in scheduler.GetEvents(APP_ID))
                {
                    Console.WriteLine($"  {evt.EventID}: {evt.RecurrenceType} {evt.ExactTime?.ToString() ?? evt.DayOfWeek + " " + evt.TimeOfDay}");
                }

                Console.WriteLine($"Deregistered event 1: {scheduler.DeregisterEvent(APP_ID, 1)}");
                Console.WriteLine($"{store} holds:");
                Console.WriteLine(File.ReadAllText(store));

                DateTime now = DateTime.Now;
                foreach (IScheduledEvent evt in scheduler.GetEvents(APP_ID))
                {
                    // The weekly event last fell at the nearest previous recurrence; it then falls every 7 days.
                    DateTime previous = Scheduler.FindNearestPreviousRecurrence(evt, now);
                    Console.WriteLine($"Event {evt.EventID} next falls at {previous.AddDays(7)}, then {previous.AddDays(14)}");
                }

                scheduler.SchedulerTimerFired += (sender, e) =>
                {
                    Console.WriteLine($"SchedulerTimerFired at {e.SignalTime} with {e.EventList?.Value?.Count ?? 0} event(s)");
                    fired.Set();
                };
                scheduler.Start();
                return fired.Wait(TimeSpan.FromSeconds(30)) ? 0 : 2;
            }
        }
    }
}
