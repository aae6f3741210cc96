/*
 * Supplies the lookup tables and time lists used for schedule options: two case-insensitive
 * dictionaries turn week-of-month words and three-letter day names into enum values, and two
 * properties build lists of times of day. Each property getter builds a new list on every read, so
 * a caller can change the result without affecting later reads.
 */
using System.Collections.Generic;
using Torritix.Obviria.Update;
using Torritix.Obviria.UserSettings.Configuration;
using static Torritix.Obviria.UserSettings.Configuration.Constants;
using System;

namespace Torritix.RALTARIO.CLI.Configuration
{
    /// <summary>
    /// RALTARIO CLI schedule settings.
    /// </summary>
    internal static class ScheduleConfiguration
    {
        /// <summary>
        /// Keys match ignoring case, so "LAST" and "last" both give WeekOfMonthOption.Last.
        /// </summary>
        internal static Dictionary<string, WeekOfMonthOption> weekNumberDict = new Dictionary<string, WeekOfMonthOption>(StringComparer.OrdinalIgnoreCase)
        {
              { "first", WeekOfMonthOption.First },
              { "second", WeekOfMonthOption.Second },
              { "third", WeekOfMonthOption.Third },
              { "fourth", WeekOfMonthOption.Fourth },
              { "last", WeekOfMonthOption.Last }
        };
        /// <summary>
        /// Only three-letter keys exist, so "mon" or "MON" is found but "monday" is not.
        /// </summary>
        internal static Dictionary<string, DayOfWeek> weekDaysDict = new Dictionary<string, DayOfWeek>(StringComparer.OrdinalIgnoreCase)
        {
            { "Mon", DayOfWeek.Monday },
            { "Tue", DayOfWeek.Tuesday },
            { "Wed", DayOfWeek.Wednesday },
            { "Thu", DayOfWeek.Thursday },
            { "Fri", DayOfWeek.Friday },
            { "Sat", DayOfWeek.Saturday },
            { "Sun", DayOfWeek.Sunday }
        };
        internal static List<string> TimeOptions
        {
            get
            {
                List<string> timelist = new List<string>();
                // Quarter-hour steps give 24 × 4 = 96 entries, from "00:00" to "23:45".
                for (int hours = 0; hours < 24; hours++)
                {
                    for (int minutes = 0; minutes < 60; minutes += 15)
                    {
                        // "HH" is the 24-hour clock, so 13:30 appears as "13:30", not "01:30". The
                        // ':' is quoted so the culture's time separator does not replace it.
                        timelist.Add(DateTime.Today.Add(new TimeSpan(hours, minutes, 0)).ToString("HH\\:mm"));
                    }
                }
                return timelist;
            }
        }
        internal static List<string> TimeOptionsForCustomNotification
        {
            get
            {
                List<string> timelist = new List<string>();
                // One-minute steps give 24 × 60 = 1440 entries, from "00:00" to "23:59".
                for (int hours = 0; hours < 24; hours++)
                {
                    for (int minutes = 0; minutes < 60; minutes ++)
                    {
                        // Here the unquoted ':' is replaced by the culture's time separator,
                        // unlike the escaped one in TimeOptions.
                        timelist.Add(DateTime.Today.Add(new TimeSpan(hours, minutes, 0)).ToString("HH:mm"));
                    }
                }
                return timelist;
            }
        }
    }
}
