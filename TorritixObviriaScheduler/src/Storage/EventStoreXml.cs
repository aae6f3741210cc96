/*
 * Persists scheduled events to an XML file and reports changes other writers make to that file.
 * LoadOrCreate reads the file into ScheduledEvent objects; when the file is missing or unreadable,
 * it writes the caller's list instead. Save turns events into EventNode records and rewrites the
 * file. Both run under one static lock shared by every instance. A single static
 * FileSystemWatcher, set up by SetFileWatcher, feeds OnChanged, which gathers bursts of changes
 * behind a one-shot timer before raising DataModified. Save pauses that watcher while writing when
 * it watches this file's directory and has listeners.
 */
using Torritix.Obviria.Interop;
using Torritix.Obviria.Logger;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Xml.Serialization;

namespace Torritix.Obviria.Scheduler.Storage
{
    internal class EventStoreXml : IEventStore, IDisposable
    {
        /// <summary>
        /// The read loop retries only on IOException, so a file held by a writer is waited on for
        /// at most 50 × 100 ms, about five seconds, before loading gives up.
        /// </summary>
        private const int MAX_READ_RETRIES = 50;
        private const int READ_DELAY = 100; //miliseconds
        /// <summary>
        /// Quiet period for file changes: DataModified is raised only after 1000 ms pass with no
        /// further change to the file.
        /// </summary>
        private const int WATCH_WINDOW = 1000;//miliseconds

        /// <summary>
        /// Static, so every instance, whatever its file, serializes loads and saves on this one
        /// lock. C# locks are reentrant, which lets MoveDataFromOldLocation hold it while calling
        /// LoadOrCreate and Save.
        /// </summary>
        private static readonly object _lock = new object();   // to prevent multiple threads from writing/reading the file at the same time
        /// <summary>
        /// Shared by all instances, so only the watcher from the most recent SetFileWatcher call,
        /// with that instance's handler, is live.
        /// </summary>
        private static FileSystemWatcher _fileWatcher = null;

        private string _filePath;
        private ILog _Logger = LogManager.GetLogger(typeof(EventStoreXml));

        public event EventHandler DataModified;

        private Timer _fileWatchTimer = null;
        private readonly object _fileWatchTimerLock = new object();

        public EventStoreXml(string file)
        {
            // Kept as a full path because OnChanged compares it with the watcher's FullPath using
            // exact, case-sensitive string equality.
            _filePath = Path.GetFullPath(file);
        }

        // Read Existing file, or  create a new file and save all events
        public List<IScheduledEvent> LoadOrCreate(List<IScheduledEvent> currentEventList)
        {
            lock (_lock)
            {
                _Logger.Debug("LoadOrCreate [" + _filePath + "]");

                try
                {


                    List<IScheduledEvent> loadedEventList = new List<IScheduledEvent>();

                    if (File.Exists(_filePath))
                    {
                        XmlSerializer xs = new XmlSerializer(typeof(TorritixSchedulerXml));

                        // wait until we can read from the file, it might be in use by a writer
                        // fixes ...
                        //             "System.IO.FileNotFoundException: Could not find file '...ScheduleStore.xml'"
                        StreamReader reader = null;
                        Exception lastException = null;
                        // FileNotFoundException derives from IOException, so a file briefly
                        // missing during a rewrite is retried; any other exception stops the loop
                        // at once.
                        for (int i = 0; reader == null && i < MAX_READ_RETRIES; ++i)
                        {
                            try
                            {
                                reader = new StreamReader(_filePath);
                            }
                            catch (IOException ioe)
                            {
                                lastException = ioe;
                            }
                            catch (Exception e)
                            {
                                lastException = e;
                                break;
                            }

                            if (reader == null)
                            {
                                System.Threading.Thread.Sleep(READ_DELAY);
                            }
                        }

                        // Throwing here lands in the outer catch below, so a file that cannot be
                        // opened is handled like a corrupt one and rewritten from
                        // currentEventList.
                        if (reader == null)
                        {
                            if (lastException != null)
                            {
                                throw lastException;
                            }

                            throw new IOException("Unable to open the schedule file " + _filePath);
                        }

                        using (reader)
                        {

                            TorritixSchedulerXml torritixScheduler = (TorritixSchedulerXml)xs.Deserialize(reader);

                            foreach (EventNode n in torritixScheduler.EventList)
                            {
                                // Hour, Minute and Second are rebuilt into TimeOfDay; sub-second
                                // parts were never saved, so 08:30:15.500 reloads as 08:30:15.
                                ScheduledEvent scheduledEvent = new ScheduledEvent
                                {
                                    AppID = n.AppID,
                                    EventID = n.EventID,
                                    RecurrenceType = n.RecurrenceType,
                                    ExactTime = n.ExactTime,
                                    TimeOfDay = new TimeSpan(n.Hour, n.Minute, n.Second),
                                    DayInterval = n.DayInterval,
                                    Day = n.Day,
                                    Week = n.Week,
                                    DayOfWeek = n.DayOfWeek,
                                    CreatedTime = n.CreateTime,
                                    LastTriggeredTime = n.LastTriggeredTime
                                };

                                loadedEventList.Add(scheduledEvent);
                            }

                            reader.Close();
                        }

                        _Logger.Debug(string.Format("{0} events loaded.", loadedEventList.Count));

                        return loadedEventList;
                    }
                }
                catch (Exception ex)
                {
                    _Logger.Debug(ex.Message);
                    _Logger.Warn("Unable to read the existing scheduled events file, attempting to create a new one");
                }

                // else the config file does not exist or is in a corrupted state
                // so we create a new one.
                // note; someone may be trying to corrupt the file so
                // we consider this an edge case and don't worry if events
                // are lost as a result of accumulated file corruptions
                try
                {

                    // Reached when the file does not exist or reading failed, and whatever was on
                    // disk is replaced by currentEventList. A null list becomes an empty one, so a
                    // list is always returned unless Save throws, which is rethrown to the caller.
                    if (currentEventList?.Count > 0)
                    {
                        _Logger.Debug(string.Format("Create a new scheduled events file from {0} existing events", currentEventList.Count));
                    }
                    else
                    {
                        _Logger.Debug("Create a new empty scheduled events file");
                        currentEventList = currentEventList ?? new List<IScheduledEvent>();
                    }

                    Save(currentEventList);

                    return currentEventList;
                }
                catch (Exception ex)
                {
                    _Logger.Debug(ex.Message, ex);
                    _Logger.Warn("Unable to create a new scheduled events file");
                    throw;
                }
            }
        }

        public void Save(List<IScheduledEvent> listToSave)
        {
            lock (_lock)
            {
                _Logger.Debug("Event store save to [" + _filePath + "]");

                // True only when DataModified has listeners and the shared watcher watches this
                // file's directory; otherwise the watcher is left untouched, since it may serve
                // another store.
                var watcherEvents = DataModified != null && _fileWatcher != null && _fileWatcher.Path.Equals(Path.GetDirectoryName(_filePath));

                try
                {
                    // un-hook our data change event handler so save doesn't cause
                    // watcher events.
                    if (watcherEvents)
                    {
                        _fileWatcher.EnableRaisingEvents = false;
                    }

                    TorritixSchedulerXml torritixScheduler = new TorritixSchedulerXml();

                    List<EventNode> eventList = new List<EventNode>();

                    foreach (IScheduledEvent ev in listToSave)
                    {
                        // TimeOfDay is split into its Hours, Minutes and Seconds components, so
                        // days and milliseconds are dropped: a TimeSpan of 1.02:30:00.250 is saved
                        // as 2, 30, 0.
                        EventNode n = new EventNode
                        {
                            AppID = ev.AppID,
                            EventID = ev.EventID,
                            RecurrenceType = ev.RecurrenceType,
                            ExactTime = ev.ExactTime,
                            Hour = ev.TimeOfDay.Hours,
                            Minute = ev.TimeOfDay.Minutes,
                            Second = ev.TimeOfDay.Seconds,
                            DayInterval = ev.DayInterval,
                            Day = ev.Day,
                            Week = ev.Week,
                            DayOfWeek = ev.DayOfWeek,
                            CreateTime = ev.CreatedTime,
                            LastTriggeredTime = ev.LastTriggeredTime,
                        };

                        eventList.Add(n);
                    }

                    torritixScheduler.EventList = eventList;

                    XmlSerializer xs = new XmlSerializer(typeof(TorritixSchedulerXml));

                    // check if the file is a SymLink, and if so refuse to write to it
                    FileInfo file = new FileInfo(_filePath);
                    // Since existing file can be a SymLink attack, only clear it
                    // if it is not a SymLink
                    if (file.Exists)
                    {
                        // Refuses to write through a file that CheckSymLink reports as a link,
                        // raising IOException before anything is truncated.
                        if (FileAttributeInfo.CheckSymLink(file))
                        {
                            throw new IOException("The file is a SymLink");
                        }

                        // Empties the existing file first because FileMode.OpenOrCreate does not
                        // truncate. Without this, shorter XML would leave old bytes after the new
                        // root element and break the next load.
                        File.WriteAllText(_filePath, string.Empty);
                    }
                    
                    // FileShare.None keeps other openers out during the write; a reader in another
                    // process gets an IOException, which LoadOrCreate's retry loop waits out.
                    using (FileStream fs = new FileStream(_filePath, FileMode.OpenOrCreate, FileAccess.Write, FileShare.None))
                    {
                        xs.Serialize(fs, torritixScheduler);
                        fs.Close();
                    }

                    _Logger.Debug("Saved in " + _filePath);
                }
                catch (Exception ex)
                {
                    _Logger.Debug(ex.Message, ex);
                    throw;
                }
                finally
                {
                    // Turns the watcher back on even when serialization throws, so a failed save
                    // does not leave change notifications off.
                    if (watcherEvents)
                    {
                        // re-hook the event watcher handler
                        _fileWatcher.EnableRaisingEvents = true;
                    }
                }
            }
        }

        /// <summary>
        /// Copies events only when the new file is absent and the old one exists, and returns
        /// whether it did. If the old file cannot be read, LoadOrCreate rewrites it as empty, and
        /// an empty list is saved to the new path.
        /// </summary>
        public static bool MoveDataFromOldLocation(string oldPath, string newPath)
        {
            lock (_lock)
            {
                if (!File.Exists(newPath) && File.Exists(oldPath))
                {
                    // Neither temporary store has DataModified listeners, so their Save calls and
                    // Dispose leave the shared watcher alone.
                    using (EventStoreXml oldStore = new EventStoreXml(oldPath), newStore = new EventStoreXml(newPath))
                    {
                        newStore.Save(oldStore.LoadOrCreate(new List<IScheduledEvent>()));
                        return true;
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// Disposes any watcher already held in the static field and replaces it. Events for
        /// other files in the directory are filtered out in OnChanged.
        /// </summary>
        public bool SetFileWatcher()
        {
            _fileWatcher?.Dispose();
            _fileWatcher = new FileSystemWatcher();
            // Watches the whole directory. Because the watcher is static, a later call from
            // another instance replaces this one along with its OnChanged handler.
            _fileWatcher.Path = Path.GetDirectoryName(_filePath);
            _fileWatcher.NotifyFilter = NotifyFilters.LastWrite;
            _fileWatcher.Changed += new FileSystemEventHandler(OnChanged);
            _fileWatcher.Created += new FileSystemEventHandler(OnChanged);
            _fileWatcher.Deleted += new FileSystemEventHandler(OnChanged);
            _fileWatcher.EnableRaisingEvents = true;
            return true;
        }

        /// <summary>
        /// Called by the watcher for changes anywhere in the directory; only events whose FullPath
        /// matches this store's file go further.
        /// </summary>
        private void OnChanged(object source, FileSystemEventArgs fsea)
        {
            if (DataModified == null)
            {
                // Nobody cares ...
                return;
            }

            if (fsea.FullPath.Equals(_filePath))
            {
                try
                {
                    // Reset before DataModified event, also to avoid any issues even if set event is there.
                    // As a precautionary step we will wait until the eventstore file operation is complete
                    // We need to avoid any issue when 2 program invokes within a short time like full eventstorexml path
                    Scheduler._manualResetEvent.Reset();
                    Scheduler._manualResetEventResetTime = DateTime.Now;
                    _Logger.Info("Resetting the manualResetEvent before writing into the scheduler file");

                    // Changes may arrive on several pool threads at once; the lock keeps one timer
                    // per window.
                    lock (_fileWatchTimerLock)
                    {
                        // The first change starts a one-shot timer, and later ones push its due
                        // time back. Changes at 0, 400 and 900 ms give a single DataModified at
                        // about 1900 ms.
                        if (_fileWatchTimer == null)
                        {
                            _Logger.Debug(string.Format("Event store changed starting watch window delay. File: [{0}] [{1}]", fsea.FullPath, fsea.ChangeType));
                            // The timer's state is the first event of the window. Later changes
                            // only move the due time, so the logged path and ChangeType come from
                            // that first event.
                            _fileWatchTimer = new Timer(WatchWindowExpired, fsea, WATCH_WINDOW, Timeout.Infinite);
                        }
                        else
                        {
                            _Logger.Debug(string.Format("Event store changed within watch window delay. File: [{0}] [{1}]", fsea.FullPath, fsea.ChangeType));
                            _fileWatchTimer.Change(WATCH_WINDOW, Timeout.Infinite);
                        }
                    }
                }
                catch (Exception ex)
                {
                    _Logger.Debug(ex.Message, ex);

                    // Set the event on error so waiting scheduler threads are not blocked
                    _Logger.Debug("Setting the manulresetevent for scheduler file in case of error");
                    Scheduler._manualResetEvent.Set();
                }
            }
        }

        /// <summary>
        /// Clears the field under the lock before raising DataModified, so a change arriving during
        /// the handler starts a new window rather than reusing this timer, which is disposed
        /// afterwards.
        /// </summary>
        private void WatchWindowExpired(object state)
        {
            Timer timer;
            lock (_fileWatchTimerLock)
            {
                timer = _fileWatchTimer;
                _fileWatchTimer = null;
            }

            try
            {
                FileSystemEventArgs fsea = state as FileSystemEventArgs;

                _Logger.Debug(string.Format("Event store watch window delay expired. File: [{0}] [{1}]", fsea.FullPath, fsea.ChangeType));

                // Exceptions from handlers are caught and logged below, so they never escape on
                // the timer thread.
                if (DataModified != null)
                {
                    _Logger.Debug("Invoking DataModified to update the event store");
                    DataModified(this, fsea);
                }
            }
            catch (Exception ex)
            {
                _Logger.Debug(ex.Message, ex);
            }
            finally
            {
                timer?.Dispose();
            }
        }

        /// <summary>
        /// Tears down the static watcher only when this instance has listeners and the watcher
        /// covers its directory, so disposing an unrelated store leaves another store's watcher
        /// running. A pending window timer is disposed too.
        /// </summary>
        public void Dispose()
        {
            if (DataModified != null && _fileWatcher != null && _fileWatcher.Path.Equals(Path.GetDirectoryName(_filePath)))
            {
                DataModified = null;
                _fileWatcher.Dispose();
                _fileWatcher = null;
            }

            if (_fileWatchTimer != null)
            {
                _fileWatchTimer.Dispose();
                _fileWatchTimer = null;
            }

            _Logger.Debug("Event store disposed");
        }
    }
}
