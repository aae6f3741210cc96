using Torritix.Obviria.Logger;
using Torritix.Obviria.Scheduler.Storage;
using Torritix.Obviria.UserSettings.Configuration;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Threading;
using System.Timers;
using Timer = System.Timers.Timer;

namespace Torritix.Obviria.Scheduler
{
    /// <summary>
    /// Event args for scheduler events.
    /// </summary>
    public sealed class SchedulerEventArg
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="scheduledEvent">Scheduled event.</param>
        /// <param name="overDueTime">Time by which event is over-due.</param>
        internal SchedulerEventArg(IScheduledEvent scheduledEvent, TimeSpan overDueTime)
        {
            ScheduledEvent = scheduledEvent;
            OverDueTime = overDueTime;
        }

        /// <summary>
        /// Event Raised by Scheduling Timer
        /// </summary>
        public IScheduledEvent ScheduledEvent
        {
            get;
            private set;
        }

        /// <summary>
        /// Duration for which an event Scheduling was over due
        /// </summary>
        public TimeSpan OverDueTime
        {
            get;
            private set;
        }
    }

    /// <summary>
    /// Container for scheduler timer related values
    /// </summary>
    public sealed class SchedulerTimerEventArgs
    {
        /// <summary>
        /// Container for scheduler timer related values
        /// </summary>
        /// <param name="schedulingTimer">
        /// Scheduler timer
        /// </param>
        /// <param name="eventList">
        /// List of scheduled events
        /// </param>
        /// <param name="signalTime">
        /// Timestamp of scheduler timer event signal
        /// </param>
        internal SchedulerTimerEventArgs(Timer schedulingTimer, ThreadLocal<List<IScheduledEvent>> eventList, DateTime signalTime)
        {
            SchedulingTimer = schedulingTimer;
            EventList = eventList;
            SignalTime = signalTime;            
        }

        /// <summary>
        /// Scheduler timer
        /// </summary>
        public Timer SchedulingTimer { get; private set; }

        /// <summary>
        /// List of scheduled events
        /// </summary>
        public ThreadLocal<List<IScheduledEvent>> EventList { get; private set; }

        /// <summary>
        /// Timestamp of scheduler timer event signal
        /// </summary>
        public DateTime SignalTime { get; private set; }
    }

    /// <summary>
    /// Represents an event managed by the scheduler.
    /// </summary>
    public class ScheduledEvent : IScheduledEvent, ICloneable
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        internal ScheduledEvent()
        {
            // Defaults for a new event. Callers overwrite every field through an object
            // initializer.
            RecurrenceType = RecurrenceType.EveryNumberOfDays;
            AppID = string.Empty;
            EventID = 0;
            CreatedTime = default(DateTime);
            TimeOfDay = default(TimeSpan);
            Day = default(int?);
            DayInterval = default(int?);
            Week = default(Constants.WeekOfMonthOption?);
            DayOfWeek = default(DayOfWeek?);
            ExactTime = default(DateTime?);
            LastTriggeredTime = default(DateTime?);
        }

        #region Public Interfaces

        /// <summary>
        /// ID of application that registered the event.
        /// </summary>
        public string AppID { get; set; }

        /// <summary>
        /// ID of the event.
        /// </summary>
        public int EventID { get; set; }

        /// <summary>
        /// Recurrence type of the event.
        /// </summary>
        public RecurrenceType RecurrenceType { get; set; }

        /// <summary>
        /// Time of day event was scheduled.
        /// </summary>
        public TimeSpan TimeOfDay
        {
            // One-time events keep their time of day inside ExactTime, so this getter needs
            // ExactTime to be non-null for them.
            get
            {
                if (this.RecurrenceType == RecurrenceType.OneTimeOnly)
                {
                    return ExactTime.Value.TimeOfDay;
                }
                else
                {
                    return _timeOfDay;
                }
            }

            internal set
            {
                // For one-time events the value is folded into ExactTime, and sub-second parts are
                // dropped. RecurrenceType and ExactTime must be assigned before TimeOfDay, or this
                // branch is not taken or reads a null ExactTime.
                if (this.RecurrenceType == RecurrenceType.OneTimeOnly)
                {
                    ExactTime = new DateTime(ExactTime.Value.Year, ExactTime.Value.Month, ExactTime.Value.Day,
                                            value.Hours, value.Minutes, value.Seconds);
                }
                else
                {
                    _timeOfDay = value;
                }
            }
        }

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
        /// Day of Week for 'Monthly', 'Weekly' events.
        /// </summary>
        public DayOfWeek? DayOfWeek { get; set; }

        /// <summary>
        /// Week of Month for 'Monthly' events.
        /// </summary>
        public Constants.WeekOfMonthOption? Week { get; set; }

        /// <summary>
        /// Time at which this event was created.
        /// </summary>
        public DateTime CreatedTime { get; set; }

        /// <summary>
        /// Last triggered time of this event. Will be set to null if
        /// no last trigger time is available.
        /// </summary>
        public DateTime? LastTriggeredTime { get; set; }

        #endregion Public Interfaces

        #region Private Methods

        /// <summary>
        /// Returns a deep copy of this event
        /// </summary>
        /// <returns>
        /// A deep copy of this event
        /// </returns>
        public object Clone()
        {
            // Return deep copy of object
            return this.MemberwiseClone();
        }

        #endregion Private Methods

        #region Private Members

        private TimeSpan _timeOfDay;

        #endregion Private Members
    }

    /// <summary>
    /// Single shared scheduler per process. All access to the event list goes through the named
    /// mutex, so several processes on the machine can work on the same event file.
    /// </summary>
    public class Scheduler : IScheduler, IDisposable
    {
        #region Constants

        private const int TIMER_INTERVAL = 60000;
        private const int INITIAL_TIMER_INTERVAL = 5000;
        private const int MINIMUM_DELAY = 1;
        /// <summary>
        /// Also used by TriggerTimerNow and after a pending trigger, so a file change is acted on
        /// about 5 s later instead of waiting for the next 60 s tick.
        /// </summary>
        private const int TIMER_DELAY_AFTER_FILE_MODIFICATION = 5000;
        /// <summary>
        /// How long a tick waits for the previous tick's handler before it gives up and reports the
        /// tick as skipped.
        /// </summary>
        private const int TIMER_OVERRUN_INTERVAL = 30000;
        private const int MANUAL_RESET_EVENT_TIMEOUT = 5000;

        /// <summary>
        /// The mutex name is the key shared by every process using the scheduler, so changing it
        /// splits processes into groups that no longer exclude each other.
        /// </summary>
        public const string MUTEX_NAME = "59CC35C7-CC00-4856-A425-4D98F8C8E8C2";
        public const int MUTEX_TIMEOUT = 15000;

        #endregion Constants

        #region Private Members

        private static readonly ILog _Logger = LogManager.GetLogger(typeof(Scheduler));
        /// <summary>
        /// Starts signalled, so readers are not blocked until something resets it.
        /// </summary>
        internal static readonly ManualResetEventSlim _manualResetEvent = new ManualResetEventSlim(true);
        internal static DateTime _manualResetEventResetTime;

        private static Timer _timer;
        private static Scheduler _SchedulerInstance;
        private bool _PendingTrigger;
        private List<IScheduledEvent> _scheduledEvents;
        private ThreadLocal<List<IScheduledEvent>> _threadSafeEventList;
        private List<IScheduledEvent> _scheduledEventsBackup;
        private IEventStore _eventStore;
        private Mutex _eventsLock;
        private object _timerEventLock = new object();

        /// <summary>
        /// Every read waits up to MANUAL_RESET_EVENT_TIMEOUT for the data-modified signal. This
        /// keeps a caller from reading a list that is being reloaded from the file.
        /// </summary>
        private List<IScheduledEvent> ScheduledEvents
        {
            get
            {
                if (!_manualResetEvent.Wait(MANUAL_RESET_EVENT_TIMEOUT))
                {
                    _Logger.Warn("The Wait for the signal from the DataModified event timed out. There might be sync issues.");
                    _manualResetEvent.Set();
                }
                return _scheduledEvents;
            }
            set
            {
                _scheduledEvents = value;
            }
        }

        #endregion Private Members

        #region Delegates and Events

        /// <summary>
        /// Notify scheduled events.
        /// </summary>
        public event EventHandler<SchedulerTimerEventArgs> SchedulerTimerFired;

        #endregion Delegates and Events

        #region Construction

        /// <summary>
        /// Constructor. Creates the shared events mutex and loads the event store.
        /// </summary>
        /// <param name="data_path">
        /// Location of the event store.
        /// </param>
        private Scheduler(string data_path)
        {
            // Grants LocalSystem full control of the named mutex, so a process running as that
            // account can open a mutex created by another account.
            var mutexSecurity = new MutexSecurity();
            mutexSecurity.AddAccessRule(new MutexAccessRule(new SecurityIdentifier(WellKnownSidType.LocalSystemSid, null),
                                                            MutexRights.FullControl, AccessControlType.Allow));
            bool createdNew;
            // Opens the mutex if another process already created it. createdNew is not needed
            // because either way the same mutex is shared.
            _eventsLock = new Mutex(false, MUTEX_NAME, out createdNew, mutexSecurity);

            // The load and the first backup happen under the lock, so no other process can write
            // the file in between.
            using (new EventLockManager(_eventsLock))
            {
                ScheduledEvents = new List<IScheduledEvent>();
                _eventStore = new EventStoreXml(data_path);
                ScheduledEvents = _eventStore.LoadOrCreate(ScheduledEvents);
                // The backup is a field-by-field copy. UpdateEventStore falls back to it when a
                // save fails, and the data-modified reload also uses it.
                _scheduledEventsBackup = ScheduledEvents.ConvertAll(o => (IScheduledEvent)o.Clone());
            }
        }

        /// <summary>
        /// Create the scheduler instance, or return the existing one.
        /// </summary>
        /// <param name="data_path">
        /// Location of the event store.
        /// </param>
        /// <returns>
        /// The scheduler instance.
        /// </returns>
        public static IScheduler CreateScheduler(string data_path)
        {
            // The instance is created only once; a later call returns it and ignores data_path.
            if (_SchedulerInstance == null)
            {
                try
                {
                    _SchedulerInstance = new Scheduler(data_path);
                }
                catch (Exception e)
                {
                    _Logger.Debug(e.Message, e);
                    // Rethrown after logging so the caller sees the construction failure and
                    // _SchedulerInstance stays null.
                    throw;
                }
            }
            return _SchedulerInstance;
        }

        /// <summary>
        /// Move event store data from an old location to a new one.
        /// </summary>
        /// <param name="oldPath">
        /// Old data location.
        /// </param>
        /// <param name="newPath">
        /// New data location.
        /// </param>
        /// <returns>
        /// True if the data was moved.
        /// </returns>
        public static bool MoveDataFromOldLocation(string oldPath, string newPath)
        {
            return EventStoreXml.MoveDataFromOldLocation(oldPath, newPath);
        }

        #endregion Construction

        #region Public Interfaces

        /// <summary>
        /// Start scheduling events. Will not start if scheduler
        /// is already started.
        /// </summary>
        /// <returns>
        /// True if scheduler was started.
        /// </returns>
        public bool Start()
        {
            using (new EventLockManager(_eventsLock))
            {
                try
                {
                    // A non-null static timer means a scheduler is already running in this
                    // process. Dispose sets it back to null.
                    if (_timer == null)
                    {
                        UpdateEventsFromEventStore();
                        ReportEvents();
                        // Removing the handler before adding it keeps a repeated subscription from
                        // running the reload twice per change.
                        _eventStore.DataModified -= _eventStore_DataModified;
                        _eventStore.DataModified += _eventStore_DataModified;
                        _eventStore.SetFileWatcher();

                        _threadSafeEventList = new ThreadLocal<List<IScheduledEvent>>();
                        
                        // The first tick comes after 5 s; Timer_Elapsed then switches the interval
                        // to TIMER_INTERVAL.
                        _timer = new Timer(INITIAL_TIMER_INTERVAL);
                        _timer.Elapsed += Timer_Elapsed;
                        _timer.Start();
                        _Logger.Debug("Scheduler started.");
                        return true;
                    }
                    else
                    {
                        _Logger.Error("Scheduler is already running.");
                    }
                }
                catch (Exception e)
                {
                    _Logger.Debug(e.Message, e);
                }
            }
            return false;
        }

        /// <summary>
        /// Runs when the event file changes. It reloads the list, passing the last saved copy,
        /// releases readers blocked on the reset event, and brings the next tick forward.
        /// </summary>
        private void _eventStore_DataModified(object sender, EventArgs e)
        {
            ScheduledEvents = _eventStore.LoadOrCreate(_scheduledEventsBackup);
            _manualResetEvent.Set();
            _Logger.Info($"Setting the manualResetEvent for scheduler file. Time elapsed {(DateTime.Now - _manualResetEventResetTime).TotalMilliseconds} ms");
            _manualResetEventResetTime = DateTime.MinValue;
            // Refreshes the backup so it matches what was just loaded from the file. The load
            // above runs without the mutex, since a thread that holds it may be waiting for this
            // reload on the reset event; the backup is copied under the mutex, after any writer
            // that the set released has saved.
            using (new EventLockManager(_eventsLock))
            {
                _scheduledEventsBackup = ScheduledEvents.ConvertAll(o => (IScheduledEvent)o.Clone());
            }
            ReportEvents();
            // The timer runs again about 5 s later, so the host sees the reloaded events without
            // waiting a full interval.
            TriggerTimerNow();
        }

        private void UpdateEventsFromEventStore()
        {
            using (new EventLockManager(_eventsLock))
            {
                ScheduledEvents = _eventStore.LoadOrCreate(ScheduledEvents);
                _scheduledEventsBackup = ScheduledEvents.ConvertAll(o => (IScheduledEvent)o.Clone());
            }
            TriggerTimerNow();
        }

        /// <summary>
        /// Get all scheduled events for specified application identifier.
        /// </summary>
        /// <param name="appID">
        /// Unique identifier of managed application.
        /// </param>
        /// <returns>
        /// A <see cref="IReadOnlyList"/> of all scheduled events for specified application identifier.
        /// </returns>
        public IReadOnlyList<IScheduledEvent> GetEvents(string appID)
        {
            if (String.IsNullOrEmpty(appID))
            {
                throw new ArgumentException("Invalid value.", "appID");
            }

            try
            {
                using (new EventLockManager(_eventsLock))
                {
                    // Returns the stored instances rather than clones, so a caller changing them
                    // changes the scheduler's list.
                    var filteredEvents = ScheduledEvents.Where(o => o.AppID.Equals(appID));
                    var filteredEventClone = new List<IScheduledEvent>();

                    foreach (var evt in filteredEvents)
                    {
                        filteredEventClone.Add(evt);
                    }

                    return filteredEventClone.AsReadOnly();
                }
            }
            catch (Exception e)
            {
                _Logger.Debug(e.Message, e);
            }
            // Null, not an empty list, when the lock cannot be taken or the read fails.
            return null;
        }

        /// <summary>
        /// Register an one-time event.
        /// </summary>
        /// <param name="appID">
        /// ID of the managed application registering the event.
        /// </param>
        /// <param name="eventID">
        /// ID of the event. Event names need to be unique for a managed application, but
        /// does not need to be unique across managed applications.
        /// </param>
        /// <param name="time">
        /// Time at which event must occur. Note that the event may occur after the time,
        /// depending upon frequency with which the scheduler polls event status.
        /// </param>
        /// <returns>
        /// A copy of <see cref="ScheduledEvent"/> instance representing the one-time event.
        /// </returns>
        public IScheduledEvent RegisterOneTimeEvent(string appID, int eventID, DateTime time)
        {
            // One-time events in the past, or due within 1 s, are moved to now + 1 s, so they fire
            // on the next check instead of being dropped.
            var currentTime = DateTime.Now + TimeSpan.FromSeconds(MINIMUM_DELAY);

            if (time < currentTime)
            {
                time = currentTime;
            }

            return RegisterEvent(appID, eventID, RecurrenceType.OneTimeOnly, time, null, null, null, time.TimeOfDay, null);
        }

        /// <summary>
        /// Register an event that recurs on specified number of days from previous occurrence.
        /// </summary>
        /// <param name="appID">
        /// ID of the managed application registering the event.
        /// </param>
        /// <param name="eventID">
        /// ID of the event. Event names need to be unique for a managed application, but
        /// does not need to be unique across managed applications.
        /// </param>
        /// <param name="dayInterval">
        /// Number of days between occurrences.
        /// </param>
        /// <param name="time">
        /// Time of day of event occurrence. Note that the event may occur after the time,
        /// depending upon frequency with which the scheduler polls event status.
        /// </param>
        /// <returns>
        /// A copy of <see cref="ScheduledEvent"/> instance representing the one-time event.
        /// </returns>
        public IScheduledEvent RegisterEveryNumberOfDaysEvent(string appID, int eventID, int dayInterval, TimeSpan time)
        {
            // Zero would lead to a division by zero in FindNearestPreviousRecurrence, so only
            // positive intervals are accepted.
            if (dayInterval <= 0)
            {
                throw new ArgumentException("Invalid value.", "dayInterval");
            }

            return RegisterEvent(appID, eventID, RecurrenceType.EveryNumberOfDays, null, dayInterval, null, null, time, null);
        }

        /// <summary>
        /// Register a monthly event.
        /// </summary>
        /// <param name="appID">
        /// ID of the managed application registering the event.
        /// </param>
        /// <param name="eventID">
        /// ID of the event. Event names need to be unique for a managed application, but
        /// does not need to be unique across managed applications.
        /// </param>
        /// <param name="day">
        /// Day of the month. This could be an integer from 1 to 31.
        /// </param>
        /// <param name="time">
        /// Time of day of event occurrence. Note that the event may occur after the time,
        /// depending upon frequency with which the scheduler polls event status.
        /// </param>
        /// <returns>
        /// A copy of <see cref="ScheduledEvent"/> instance representing the one-time event.
        /// </returns>
        public IScheduledEvent RegisterMonthlyEvent(string appID, int eventID, int day, TimeSpan time)
        {
            // Days 29–31 are accepted for every month; FindNearestPreviousRecurrence clamps them
            // to the month's last day, e.g. 31 becomes April 30.
            if ((day <= 0) || (day > 31))
            {
                throw new ArgumentException("Invalid day range.", "day");
            }

            return RegisterEvent(appID, eventID, RecurrenceType.Monthly, null, null, day, null, time, null);
        }

        /// <summary>
        /// Register a monthly event.
        /// </summary>
        /// <param name="appID">
        /// ID of the managed application registering the event.
        /// </param>
        /// <param name="eventID">
        /// ID of the event. Event names need to be unique for a managed application, but
        /// does not need to be unique across managed applications.
        /// </param>
        /// <param name="week">
        /// Week of the month.
        /// </param>
        /// <param name="dayOfWeek">
        /// Day of the Week.
        /// </param>
        /// <param name="time">
        /// Time of day of event occurrence. Note that the event may occur after the time,
        /// depending upon frequency with which the scheduler polls event status.
        /// </param>
        /// <returns>
        /// A copy of <see cref="ScheduledEvent"/> instance representing the one-time event.
        /// </returns>
        public IScheduledEvent RegisterMonthlyEvent(string appID, int eventID, Constants.WeekOfMonthOption week, DayOfWeek dayOfWeek, TimeSpan time)
        {
            return RegisterEvent(appID, eventID, RecurrenceType.Monthly, null, null, null, dayOfWeek, time, week);
        }

        /// <summary>
        /// Register a weekly event
        /// </summary>
        /// <param name="appID">
        /// ID of the managed application registering the event.
        /// </param>
        /// <param name="eventID">
        /// ID of the event. Event names need to be unique for a managed application, but
        /// does not need to be unique across managed applications.
        /// </param>
        /// <param name="dayOfWeek">
        /// Day of the week.
        /// </param>
        /// <param name="time">
        /// Time of day of event occurrence. Note that the event may occur after the time,
        /// depending upon frequency with which the scheduler polls event status.
        /// </param>
        /// <returns>
        /// A copy of <see cref="ScheduledEvent"/> instance representing the one-time event.
        /// </returns>
        public IScheduledEvent RegisterWeeklyEvent(string appID, int eventID, DayOfWeek dayOfWeek, TimeSpan time)
        {
            return RegisterEvent(appID, eventID, RecurrenceType.Weekly, null, null, null, dayOfWeek, time, null);
        }

        /// <summary>
        /// Deregister a previously registered event.
        /// </summary>
        /// <param name="appID">
        /// ID of the managed application deregistering the event.
        /// </param>
        /// <param name="eventID">
        /// ID of the event to deregister.
        /// </param>
        /// <returns>
        /// True if event was successfully removed.
        /// </returns>
        public bool DeregisterEvent(string appID, int eventID)
        {
            if (String.IsNullOrEmpty(appID))
            {
                throw new ArgumentException("Invalid value.", "appID");
            }

            if (eventID <= 0)
            {
                throw new ArgumentException("Invalid value.", "eventID");
            }

            try
            {
                using (new EventLockManager(_eventsLock))
                {
                    var existingEvent = ScheduledEvents.FirstOrDefault(o => o.AppID == appID && o.EventID == eventID);
                    if (existingEvent != null)
                    {
                        _Logger.Debug(string.Format("De-register event: appID [{0}], eventID [{1}], type [{2}]",
                                                    appID, eventID, existingEvent.RecurrenceType));

                        ScheduledEvents.Remove(existingEvent);
                        return UpdateEventStore();
                    }
                }
            }
            catch (Exception e)
            {
                _Logger.Debug(e.Message, e);
            }
            return false;

        }

        /// <summary>
        /// Dispose instance
        /// </summary>
        public void Dispose()
        {
            // Set static instance to null
            _SchedulerInstance = null;

            // Stop scheduler timer if running
            _timer?.Stop();

            // Dispose Event Store
            _eventStore?.Dispose();

            _timer?.Dispose();
            _timer = null;

            _threadSafeEventList?.Dispose();

            _eventsLock?.Dispose();

            _Logger.Debug("Scheduler disposed");
        }

        #endregion Public Interfaces

        #region Private Methods

        /// <summary>
        /// Register an event.
        /// </summary>
        /// <param name="appID">
        /// App ID registering the event.
        /// </param>
        /// <param name="eventID">
        /// Event ID.
        /// </param>
        /// <param name="type">
        /// Recurrence type of the event to register.
        /// </param>
        /// <param name="pExact">
        /// Exact time for a one-time event.
        /// </param>
        /// <param name="dayInterval">
        /// Day interval for an every number of days event.
        /// </param>
        /// <param name="day">
        /// Day for a monthly event.
        /// </param>
        /// <param name="dayOfWeek">
        /// Day of Week for 'Monthly', 'Weekly' events.
        /// </param>
        /// <param name="pTime">
        /// Time of day for an event.
        /// </param>
        /// <param name="week">
        /// Week of month for Monthly event. Null for Daily or Every N days event.
        /// </param>
        /// <returns>
        /// A copy of event registered with scheduler.
        /// </returns>
        private IScheduledEvent RegisterEvent(string appID, int eventID, RecurrenceType type,
                                            DateTime? pExact, int? dayInterval, int? day, DayOfWeek? dayOfWeek, TimeSpan pTime, Constants.WeekOfMonthOption? week = null)
        {
            // The Mutex is re-entrant for the owning thread, so the nested locks in
            // UpdateEventStore's callers and in ScheduledEvents do not deadlock.
            using (new EventLockManager(_eventsLock))
            {
                if (String.IsNullOrEmpty(appID))
                {
                    throw new ArgumentException("Invalid value.", "appID");
                }

                if (eventID <= 0)
                {
                    throw new ArgumentException("Invalid value.", "eventID");
                }

                try
                {
                    DateTime currentTime = DateTime.Now;
                    _Logger.Debug(string.Format("Register event: appID [{0}] eventID [{1}] type [{2}] dayInterval [{3}] day [{4}] week [{5}] dayOfWeek [{6}] time [{7}]",
                        appID, eventID, type, dayInterval, day, week, dayOfWeek, pTime));

                    // An existing event with the same appID and eventID is overwritten in place.
                    var existingEvent = (ScheduledEvent)FindExistingEvent(appID, eventID);
                    if (existingEvent != null)
                    {
                        // RecurrenceType and ExactTime are set before TimeOfDay because the
                        // TimeOfDay setter branches on them.
                        existingEvent.AppID = appID;
                        existingEvent.ExactTime = pExact;
                        existingEvent.RecurrenceType = type;
                        existingEvent.DayOfWeek = dayOfWeek;
                        existingEvent.DayInterval = dayInterval;
                        existingEvent.Day = day;
                        existingEvent.Week = week;
                        existingEvent.TimeOfDay = pTime;
                        // Re-registering resets CreatedTime and clears LastTriggeredTime, so the
                        // schedule is computed again from now.
                        existingEvent.CreatedTime = currentTime;
                        existingEvent.LastTriggeredTime = null;
                    }
                    else
                    {
                        // The initializer order matters for the same reason: ExactTime and
                        // RecurrenceType are assigned before TimeOfDay.
                        existingEvent = new ScheduledEvent()
                        {
                            AppID = appID,
                            ExactTime = pExact,
                            RecurrenceType = type,
                            DayInterval = dayInterval,
                            Day = day,
                            DayOfWeek = dayOfWeek,
                            Week = week,
                            EventID = eventID,
                            TimeOfDay = pTime,
                            CreatedTime = currentTime,
                            LastTriggeredTime = null
                        };

                        ScheduledEvents.Add(existingEvent);
                    }

                    if (UpdateEventStore())
                    {
                        // A clone is returned so the caller cannot change the stored event.
                        return (IScheduledEvent)existingEvent.Clone();
                    }
                }
                catch (Exception e)
                {
                    _Logger.Debug(e.Message, e);
                }
                // Null when the save fails; UpdateEventStore has already rolled the list back.
                return null;
            }

        }

        public bool IsOneTimeEventAlreadyRegistered(string appID, int eventID)
        {
            if (String.IsNullOrEmpty(appID))
            {
                throw new ArgumentException("Invalid value.", "appID");
            }

            if (eventID <= 0)
            {
                throw new ArgumentException("Invalid value.", "eventID");
            }

            using (new EventLockManager(_eventsLock))
            {
                var existingEvent = (ScheduledEvent)FindExistingEvent(appID, eventID);

                if (existingEvent == null)
                {
                    return false;
                }

                // Throws instead of returning false, so callers must only ask about one-time
                // events.
                if (existingEvent.RecurrenceType != RecurrenceType.OneTimeOnly)
                {
                    throw new InvalidOperationException($"Operation only valid for events with Recurrence Type: {RecurrenceType.OneTimeOnly}");
                }

                // Still pending when neither the last trigger nor, failing that, the registration
                // time has reached ExactTime. Registration always sets ExactTime at least 1 s
                // after CreatedTime, so a new one-time event counts as registered.
                var triggeredTime = existingEvent.LastTriggeredTime ?? existingEvent.CreatedTime;
                if (triggeredTime < existingEvent.ExactTime.Value)
                {
                    _Logger.Info($"EventID : {eventID} is already registered.");
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Update event store when a new event is register, or when an existing event
        /// is deregistered from the scheduler.
        /// </summary>
        /// <returns>
        /// True if event store was successfully updated.
        /// </returns>
        private bool UpdateEventStore()
        {
            try
            {
                // The backup is refreshed only after a successful save, so it always matches the
                // last saved list.
                _eventStore.Save(ScheduledEvents);
                _scheduledEventsBackup = ScheduledEvents.ConvertAll(o => (IScheduledEvent)o.Clone());
                return true;
            }
            catch (Exception e)
            {
                // On failure the in-memory list is restored from a copy of the backup, undoing the
                // add, change or removal that was just made.
                ScheduledEvents = _scheduledEventsBackup.ConvertAll(o => (IScheduledEvent)o.Clone());
                _Logger.Debug(e.Message, e);
            }
            return false;

        }

        /// <summary>
        /// Find existing event by app ID and event ID.
        /// </summary>
        /// <param name="appID">
        /// ID of the managed application.
        /// </param>
        /// <param name="eventID">
        /// ID of the event.
        /// </param>
        /// <returns>
        /// Instance of <see cref="IScheduledEvent"/> describing existing event, null if no
        /// event matches.
        /// </returns>
        private IScheduledEvent FindExistingEvent(string appID, int eventID)
        {
            try
            {
                // Only one event can have the given appID and eventID.
                return ScheduledEvents.FirstOrDefault(o => o.AppID == appID && o.EventID == eventID);
            }
            catch (Exception e)
            {
                _Logger.Debug(e.Message, e);
            }
            return null;
        }

        /// <summary>
        /// The event is matched by appID and eventID; a match saves the whole list.
        /// </summary>
        public void UpdateLastTriggeredTime(string appID, int eventId, DateTime triggeredTime)
        {
            using (new EventLockManager(_eventsLock))
            {
                foreach (IScheduledEvent evt in ScheduledEvents)
                {
                    ScheduledEvent schExevt = evt as ScheduledEvent;
                    if (schExevt.AppID == appID && schExevt.EventID == eventId)
                    {
                        schExevt.LastTriggeredTime = triggeredTime;
                        UpdateEventStore();
                    }
                }
            }
        }

        /// <summary>
        /// Ensure we call elapsed event handler is not called again, before previous
        /// invocation has completed. This handles the case where the timer event
        /// handler needs more time to process scheduled events.
        /// </summary>
        /// <param name="sender">
        /// Event sender. Unused.
        /// </param>
        /// <param name="timerEventArg">
        /// Time elapsed event arguments.
        /// </param>
        private void Timer_Elapsed(object sender, ElapsedEventArgs timerEventArg)
        {
            // Snapshot under the lock. Each event is cloned so the host can read the list while
            // other threads change the real one.
            using (new EventLockManager(_eventsLock))
            {
                // Setting Interval restarts the countdown, so later ticks come every 60 s after
                // the first 5 s tick or after a shortened one.
                _timer.Interval = TIMER_INTERVAL;
                var eventList = new List<IScheduledEvent>(ScheduledEvents.Count);
                foreach (var se in ScheduledEvents)
                {
                    eventList.Add(se.Clone() as IScheduledEvent);
                }
                // System.Timers.Timer raises Elapsed on pool threads; ThreadLocal gives each
                // thread its own snapshot, so overlapping ticks do not overwrite each other's
                // lists.
                _threadSafeEventList.Value = eventList;
            }

            bool lockTaken = false;
            try
            {
                // Serialises handler runs. A tick waits up to 30 s for the previous one to finish.
                Monitor.TryEnter(_timerEventLock, TIMER_OVERRUN_INTERVAL, ref lockTaken);
                if (!lockTaken)
                {
                    _Logger.Debug($"Scheduling timer triggered at {timerEventArg.SignalTime} was skipped because there was still a timer event processing");
                    // A skipped tick is still reported, with null sender, timer and list, so the
                    // host can log it.
                    var eventArgs = new SchedulerTimerEventArgs(null, null, timerEventArg.SignalTime);
                    SchedulerTimerFired?.Invoke(null, eventArgs);
                }
                else
                { 
                    var eventArgs = new SchedulerTimerEventArgs(_timer, _threadSafeEventList, timerEventArg.SignalTime);
                    SchedulerTimerFired?.Invoke(this, eventArgs);
                    // A file change arrived while the handler ran. The next tick is pulled in to 5
                    // s so the host sees it promptly.
                    if (_PendingTrigger)
                    {
                        _Logger.Debug($"There is a pending trigger. Set timer interval to trigger in {TIMER_DELAY_AFTER_FILE_MODIFICATION} mS");
                        _timer.Interval = TIMER_DELAY_AFTER_FILE_MODIFICATION;
                        _PendingTrigger = false;
                    }
                }

            }
            catch (Exception ex)
            {
                _Logger.Error(ex.Message, ex);
            }
            finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(_timerEventLock);
                }
            }
            
        }

        /// <summary>
        /// Brings the next tick forward to 5 s. If a tick is running at that moment, it sets a flag
        /// that the running tick handles when it finishes.
        /// </summary>
        private void TriggerTimerNow()
        {
            if(_timer == null)
            {
                return;
            }

            bool lockTaken = false;
            // Zero timeout: never blocks the file-change path behind a long-running tick.
            Monitor.TryEnter(_timerEventLock, 0, ref lockTaken);
            if (lockTaken)
            {
                try
                {
                    _Logger.Debug("Set timer interval to trigger in 5000 mS");
                    _timer.Interval = TIMER_DELAY_AFTER_FILE_MODIFICATION;
                }
                finally
                {
                    Monitor.Exit(_timerEventLock);
                }
            }
            else
            {
                using (new EventLockManager(_eventsLock))
                {
                    // Written under the events mutex; Timer_Elapsed reads and clears it after the
                    // host handler returns.
                    _PendingTrigger = true;
                }
            }
        }

        private void ReportEvents()
        {
            using (new EventLockManager(_eventsLock))
            {
                foreach (IScheduledEvent evt in ScheduledEvents)
                {
                    try
                    {
                        // Each event is handled in its own try, so one bad entry only skips its
                        // own log line.
                        var schEvt = evt as ScheduledEvent;
                        DateTime now = DateTime.Now;
                        var lastTriggeredTime = schEvt.LastTriggeredTime ?? schEvt.CreatedTime;
                        if (schEvt.RecurrenceType == RecurrenceType.OneTimeOnly)
                        {
                            _Logger.Debug(string.Format("Defined event: ID [{0}] Scheduled [{1}] [{2}] Last Triggered [{3}] Now [{4}]",
                                                    schEvt.EventID, schEvt.RecurrenceType, schEvt.ExactTime,
                                                    lastTriggeredTime, now));
                        }
                        else
                        {
                            DateTime triggerTime = FindNearestPreviousRecurrence(schEvt, now);

                            _Logger.Debug(string.Format("Defined event: ID [{0}] Scheduled [{1}] [{2}] Last Triggered [{3}] Now [{4}]",
                                                schEvt.EventID, schEvt.RecurrenceType, triggerTime,
                                                    lastTriggeredTime, now));
                        }
                    }
                    catch (Exception e)
                    {
                        _Logger.Debug(e.Message, e);
                    }
                }
            }
        }

        /// <summary>
        /// Find nearest previous date/time per recurrence type relative to <paramref name="now"/>.
        /// </summary>
        /// <param name="evt">Scheduled event.</param>
        /// <param name="now">Current time.</param>
        /// <returns>Nearest previous schedule event time prior to current time.</returns>
        public static DateTime FindNearestPreviousRecurrence(IScheduledEvent evt, DateTime now)
        {
            var date = new DateTime(now.Year, now.Month, now.Day);
            DateTime returnDateTime = now;

            if (evt.RecurrenceType == RecurrenceType.Monthly)
            {
                if (evt.Day != null)
                {
                    DateTime prevMonth = default(DateTime);

                    // Target day clamped to the length of the month, e.g. Day 31 in February 2023
                    // gives Feb 28.
                    int daysInMonth = DateTime.DaysInMonth(now.AddMonths(-1).Year, now.AddMonths(-1).Month);

                    if (daysInMonth < (int)evt.Day)
                    {
                        prevMonth = new DateTime(now.AddMonths(-1).Year, now.AddMonths(-1).Month, daysInMonth) + evt.TimeOfDay;
                    }
                    else
                    {
                        prevMonth = new DateTime(now.AddMonths(-1).Year, now.AddMonths(-1).Month, (int)evt.Day) + evt.TimeOfDay;
                    }

                    int noOfDays = DateTime.DaysInMonth(now.Year, now.Month);
                    DateTime currentMonth = default(DateTime);
                    if ((int)evt.Day > noOfDays)
                    {
                        currentMonth = new DateTime(now.Year, now.Month, noOfDays) + evt.TimeOfDay;
                    }
                    else
                    {
                        currentMonth = new DateTime(now.Year, now.Month, (int)evt.Day) + evt.TimeOfDay;
                    }

                    var lastTriggeredTime = evt.LastTriggeredTime ?? evt.CreatedTime;

                    // Due when the last trigger is older than last month's slot, or when this
                    // month's slot has passed and the event has not run since.
                    if (lastTriggeredTime < prevMonth)
                        returnDateTime = now;
                    else if (currentMonth < now && lastTriggeredTime < currentMonth)
                        returnDateTime = now;
                    else
                        returnDateTime = lastTriggeredTime;
                    return returnDateTime;
                }
            }

            if (evt.RecurrenceType == RecurrenceType.Monthly)
            {
                if (evt.Week != null)
                {
                    var lastTriggeredTime = evt.LastTriggeredTime ?? evt.CreatedTime;
                    DateTime prevMonth = GetDateTimeByWeekAndDay(now.AddMonths(-1), evt.Week, evt.DayOfWeek, evt.TimeOfDay);
                    DateTime currentMonth = GetDateTimeByWeekAndDay(now, evt.Week, evt.DayOfWeek, evt.TimeOfDay);
                    if (lastTriggeredTime < prevMonth)
                        returnDateTime = now;
                    else if (currentMonth < now && lastTriggeredTime < currentMonth)
                        returnDateTime = now;
                    else
                        returnDateTime = lastTriggeredTime;
                    return returnDateTime;
                }
            }

            if (evt.RecurrenceType == RecurrenceType.Weekly)
            {
                // Offset within the current week, negative or positive. Example: now Wednesday
                // (3), event Friday (5) gives +2. Friday is still ahead, so the result is the
                // previous Friday, date − 5 days.
                int dayOfWeek = (int)evt.DayOfWeek - (int)now.DayOfWeek;
                DateTime currentWeek = date.AddDays(dayOfWeek);

                if (now < currentWeek + evt.TimeOfDay)
                {
                    returnDateTime = date.AddDays(dayOfWeek - 7) + evt.TimeOfDay;
                }
                else
                {
                    returnDateTime = currentWeek + evt.TimeOfDay;
                }
            }
            else
            {
                // CreatedTime carries a time of day, so the difference is rounded up. Example:
                // created on the 10th at 14:00, date the 15th at 00:00, gives 4.42 and rounds up
                // to 5. With an interval of 3 the remainder is 2, giving the 13th at TimeOfDay.
                double diff = Math.Ceiling((date - evt.CreatedTime).TotalDays);

                double rem = diff % (int)evt.DayInterval;

                // Today is an occurrence day: use today's slot if it has passed, otherwise the one
                // an interval earlier.
                if (rem == 0)
                {
                    if (now > date + evt.TimeOfDay)
                    {
                        returnDateTime = date + evt.TimeOfDay;
                    }
                    else
                    {
                        returnDateTime = date.AddDays(-((int)evt.DayInterval)) + evt.TimeOfDay;
                    }
                }
                else
                {
                    returnDateTime = date.AddDays(-rem) + evt.TimeOfDay;
                }
            }

            return returnDateTime;
        }

        /// <summary>
        /// Get DateTime by Month Week and Day
        /// </summary>
        /// <param name="date">
        /// Specify Date
        /// </param>
        /// <param name="week">
        /// Week nth
        /// </param>
        /// <param name="dayOfWeek">
        /// DayOfWeek for Monthly Event
        /// </param>
        /// <param name="timeOfDay">
        /// Time of day at which Event should be fired
        /// </param>
        /// <returns>
        /// Return corresponding DateTime of month
        /// </returns>
        private static DateTime GetDateTimeByWeekAndDay(DateTime date, Constants.WeekOfMonthOption? week, DayOfWeek? dayOfWeek, TimeSpan timeOfDay)
        {
            int dayDiff;
            DateTime firstDayOfMonth = new DateTime(date.Year, date.Month, 1);
            // Both values are shifted to be 1-based. With week value 0 and the 1st of the month a
            // Wednesday (3), a Monday (1) gives dayDiff = 7 − 1 + 2 − 3 = 5, which is the 6th. A
            // Friday (5) gives 0 − 1 + 6 − 3 = 2, which is the 3rd.
            int dayOfWeekTemp = (int)dayOfWeek + 1;
            int weekOfMonthTemp = (int)week + 1;
            // If the wanted weekday falls before the month's first weekday, its first occurrence
            // is in the next calendar week, so one extra week is added.
            if ((int)firstDayOfMonth.DayOfWeek > (int)dayOfWeek)
            {
                dayDiff = ((weekOfMonthTemp) * 7 - 1 + dayOfWeekTemp) - (int)firstDayOfMonth.DayOfWeek;
            }
            else
            {
                dayDiff = ((weekOfMonthTemp - 1) * 7 - 1 + dayOfWeekTemp) - (int)firstDayOfMonth.DayOfWeek;
            }
            DateTime gotDateTime = firstDayOfMonth.AddDays(dayDiff);

            // For Last, a date that overflows into the next month is pulled back one week.
            if (week == Constants.WeekOfMonthOption.Last && gotDateTime.Month != firstDayOfMonth.Month)
            {
                gotDateTime = firstDayOfMonth.AddDays(dayDiff - 7);
            }
            return gotDateTime + timeOfDay;
        }

        public List<string> GetEventsAppIdList()
        {
            List<string> applist = new List<string>();
            using (new EventLockManager(_eventsLock))
            {
                foreach (IScheduledEvent evt in ScheduledEvents)
                {
                    applist.Add(evt.AppID);
                }
            }
            return applist;
        }

        #endregion Private Methods

        /// <summary>
        /// Helper internal class.
        /// </summary>
        internal class EventLockManager : IDisposable
        {
            /// <summary>
            /// Set only when ownership was obtained, and Dispose releases it. A timeout throws, so
            /// Dispose is never reached with it unset.
            /// </summary>
            private Mutex _eventsLockAquired;

            public EventLockManager(Mutex eventsLock)
            {
                try
                {
                    if (eventsLock.WaitOne(MUTEX_TIMEOUT))
                    {
                        this._eventsLockAquired = eventsLock;
                    }
                    else
                    {
                        throw new TimeoutException($"Unable to obtain schedule events mutex within {MUTEX_TIMEOUT / 1000} seconds");
                    }
                }
                catch (AbandonedMutexException)
                {
                    this._eventsLockAquired = eventsLock;
                }
            }

            public void Dispose()
            {
                this._eventsLockAquired.ReleaseMutex();
            }
        }
    }
}
