namespace Torritix.Obviria.UserSettings.Configuration
{
    /// <summary>
    /// The enumerations and fixed values of the user settings. Where two names stand for one
    /// choice, they share one value.
    /// </summary>
    public static class Constants
    {
        /// <summary>
        /// Week of the month of a monthly schedule. The scheduler counts weeks from First = 0.
        /// </summary>
        public enum WeekOfMonthOption
        {
            First = 0,
            Second = 1,
            Third = 2,
            Fourth = 3,
            Last = 4
        }

        /// <summary>
        /// How updates are scheduled. Startup is the command line's name for Automatic.
        /// </summary>
        public enum ScheduleModeOption
        {
            Manual = 0,
            Automatic = 1,
            Startup = Automatic,
            Daily = 2,
            Weekly = 3,
            Monthly = 4
        }

        /// <summary>
        /// What a scheduled run does. DownloadInstallAndNotify is the command line's name for
        /// InstallUpdates.
        /// </summary>
        public enum AutomationModes
        {
            NotifyAvailableUpdates = 0,
            DownloadAndNotify = 1,
            InstallUpdates = 2,
            DownloadInstallAndNotify = InstallUpdates
        }

        /// <summary>
        /// A monthly schedule by calendar day or by week of the month and weekday.
        /// </summary>
        public enum MonthlyScheduleModes
        {
            ZeroBasedCalendar = 0,
            DayOfWeek = 1
        }

        /// <summary>
        /// Which components the update filter applies to; any mode but All keeps inventory
        /// components only.
        /// </summary>
        public enum FilterApplicableModes
        {
            All = 0
        }

        /// <summary>
        /// System manufacturers. TORRITIX and Torritix are one manufacturer.
        /// </summary>
        public enum Manufacturer
        {
            Unknown = 0,
            TORRITIX = 1,
            Torritix = TORRITIX,
            TORRITIX_EMC = 2,
            Alienware = 3
        }

        /// <summary>
        /// How long a user may defer an update, in hours.
        /// </summary>
        public enum DeferUpdateOption
        {
            Never = 0,
            OneHour = 1,
            FourHours = 4,
            EightHours = 8
        }

        /// <summary>
        /// How long to wait before a reboot, in minutes.
        /// </summary>
        public enum RebootWaitOption
        {
            FiveMinutes = 5,
            FifteenMinutes = 15,
            ThirtyMinutes = 30,
            OneHour = 60
        }

        /// <summary>
        /// Bounds of a day of the month.
        /// </summary>
        public enum MonthDay
        {
            ThirtyFirstDay = 31
        }

        /// <summary>
        /// Other fixed numbers.
        /// </summary>
        public enum Other
        {
            NumericalZeroValue = 0
        }

        /// <summary>
        /// The client application.
        /// </summary>
        public static class Client
        {
            /// <summary>
            /// Version of the client, recorded in exported settings.
            /// </summary>
            public static readonly string RALTARIOVersion = typeof(Client).Assembly.GetName().Version.ToString();
        }
    }
}
