/*
 * Contract for a scheduler that is started, takes registrations for one-time, day-interval, weekly
 * and monthly events keyed by app ID and event ID, removes them, lists them per app or lists the
 * app IDs that have events, and reports firings through SchedulerTimerFired. Disposing it releases
 * what it holds.
 */
using static Torritix.Obviria.UserSettings.Configuration.Constants;
using System;
using System.Collections.Generic;

namespace Torritix.Obviria.Scheduler
{
    public interface IScheduler : IDisposable
    {
        event EventHandler<SchedulerTimerEventArgs> SchedulerTimerFired;

        bool Start();

        IScheduledEvent RegisterMonthlyEvent(string appID, int eventID, int day, TimeSpan time);

        IScheduledEvent RegisterMonthlyEvent(string appID, int eventID, WeekOfMonthOption week, DayOfWeek weekDay, TimeSpan time);

        IScheduledEvent RegisterWeeklyEvent(string appID, int eventID, DayOfWeek dayOfWeek, TimeSpan time);

        IScheduledEvent RegisterEveryNumberOfDaysEvent(string appID, int eventID, int dayInterval, TimeSpan time);

        IScheduledEvent RegisterOneTimeEvent(string appID, int eventID, DateTime time);

        bool DeregisterEvent(string appID, int eventID);

        IReadOnlyList<IScheduledEvent> GetEvents(string appID);

        List<string> GetEventsAppIdList();

        bool IsOneTimeEventAlreadyRegistered(string appID, int eventID);
    }
}
