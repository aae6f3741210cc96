/*
 * Keeps one shared ServiceStateMonitor per process and hands it out through a static class, plus
 * the immutable argument objects that carry state-change, progress, heartbeat and notification
 * data. Every read or write of the shared instance happens under one lock. The first Create call
 * decides which flag the monitor is built with, and later Create calls return that same object
 * whatever flag they would have used. Dispose tears the monitor down and clears it, so the next
 * Create call builds a new one.
 */
using System;

namespace Torritix.Obviria.Configuration
{
    public static class StateMonitorFactory
    {
        #region Locals
        /// <summary>
        /// Single lock object for the create, get and dispose methods, so a Dispose cannot
        /// interleave with a Create half-way through.
        /// </summary>
        private static readonly object _Lock = new object();
        /// <summary>
        /// Null until the first Create call and again after Dispose. Both Create methods share this
        /// one slot.
        /// </summary>
        private static ServiceStateMonitor _Instance;
        #endregion

        /// <summary>
        /// Creates a service-context instance of the state monitor.
        /// </summary>
        /// <returns></returns>
        public static ServiceStateMonitor CreateServiceInstance()
        {
            lock (_Lock)
            {
                // The check sits inside the lock so two threads racing here cannot both build a
                // monitor. If the client method already created the instance, this returns that
                // client-flagged monitor and not a new one built with true.
                if (_Instance == null)
                {
                    _Instance = new ServiceStateMonitor(true);
                }

                return _Instance;
            }
        }

        /// <summary>
        /// Creates a client-context instance of the state monitor.
        /// </summary>
        /// <returns></returns>
        public static ServiceStateMonitor CreateClientInstance()
        {
            lock (_Lock)
            {
                if (_Instance == null)
                {
                    // Mirrors CreateServiceInstance but passes false. If the service method ran
                    // first, the existing monitor built with true comes back unchanged.
                    _Instance = new ServiceStateMonitor(false);
                }

                return _Instance;
            }
        }

        /// <summary>
        /// Returns the current instance of the state monitor
        /// </summary>
        /// <returns></returns>
        public static ServiceStateMonitor GetInstance()
        {
            // Takes the lock so the caller sees the result of any finished Create or Dispose on
            // another thread. It returns null when neither Create method has run or after Dispose,
            // and never creates anything.
            lock (_Lock)
            {
                return _Instance;
            }
        }

        /// <summary>
        /// Disposes of the current instance of the state monitor.
        /// </summary>
        public static void Dispose()
        {
            lock (_Lock)
            {
                // The null-conditional call lets Dispose run with no monitor or run twice without
                // throwing.
                _Instance?.Dispose();
                // Clearing the field after disposing means GetInstance returns null rather than a
                // disposed monitor, and the next Create call builds a fresh instance.
                _Instance = null;
            }
        }
    }

    /// <summary>
    /// State changed event args
    /// </summary>
    public class ServiceStateChangedEventArgs
    {
        /// <summary>
        /// The constructor is internal, so only this assembly can build these arguments. The
        /// properties have private setters, so subscribers receive a snapshot they cannot change.
        /// </summary>
        internal ServiceStateChangedEventArgs(
            ServiceStateMonitor.ServiceStates priorState,
            ServiceStateMonitor.ServiceStates newState,
            long sequence,
            DateTime transitionTime,
            bool scheduledAction
        )
        {
            PriorState = priorState;
            NewState = newState;
            Sequence = sequence;
            TransitionTime = transitionTime;
            ScheduledAction = scheduledAction;
        }

        public ServiceStateMonitor.ServiceStates PriorState { get; private set; }
        public ServiceStateMonitor.ServiceStates NewState { get; private set; }
        public long Sequence { get; private set; }
        public DateTime TransitionTime { get; private set; }
        public bool ScheduledAction { get; private set; }
    }

    /// <summary>
    /// Operation completion progress changed event arguements
    /// </summary>
    public class OperationProgressChangedEventArgs
    {
        /// <summary>
        /// progressItemId is the only optional parameter and defaults to null. Callers that leave
        /// it out get a null ProgressItemId.
        /// </summary>
        internal OperationProgressChangedEventArgs(
            long progressSequence,
            string operationId,
            string operationName,
            string progressItemName,
            int currentItem,
            int totalItems,
            long bytesDownloaded,
            long totalBytesToDownload,
            float stageCompletion,
            float completion,
            string stage,
            ServiceStateMonitor.OperationCategory operationCategory,
            ServiceStateMonitor.EstimatedDuration estimatedDuration,
            bool completed,
            bool faulted,
            bool cancelRequested,
            bool canceled,
            string progressItemId = null
        )
        {
            // The constructor copies each argument straight into the matching property with no
            // checks. Values such as currentItem beyond totalItems, or completion outside any
            // range, are passed through as given.
            ProgressSequence = progressSequence;
            OperationId = operationId;
            OperationName = operationName;
            ProgressItemName = progressItemName;
            ProgressItemId = progressItemId;
            CurrentItem = currentItem;
            TotalItems = totalItems;
            BytesDownloaded = bytesDownloaded;
            TotalBytesToDownload = totalBytesToDownload;
            OperationCategory = operationCategory;
            EstimatedDuration = estimatedDuration;
            StageCompletion = stageCompletion;
            Completion = completion;
            Stage = stage;
            Completed = completed;
            Faulted = faulted;
            CancelRequested = cancelRequested;
            Canceled = canceled;
        }

        public long ProgressSequence { get; private set; }
        public string OperationId { get; private set; }
        public string OperationName { get; private set; }
        public string ProgressItemName { get; private set; }
        public string ProgressItemId { get; private set; }
        public int CurrentItem { get; private set; }
        public int TotalItems { get; private set; }
        public long BytesDownloaded { get; private set; }
        public long TotalBytesToDownload { get; private set; }
        public float StageCompletion { get; private set; }
        public ServiceStateMonitor.OperationCategory OperationCategory { get; private set; }
        public ServiceStateMonitor.EstimatedDuration EstimatedDuration { get; private set; }
        public float Completion { get; private set; }
        public string Stage { get; private set; }
        public bool Completed { get; private set; }
        public bool Faulted { get; private set; }
        public bool CancelRequested { get; private set; }
        public bool Canceled { get; private set; }
    }

    /// <summary>
    /// Heartbeat changed event arguements
    /// </summary>
    public class HeatbeatEventArgs
    {
        /// <summary>
        /// The internal constructor holds a single count. Like ServiceStateChangedEventArgs, this
        /// class does not derive from EventArgs, while NotificationEventArgs does.
        /// </summary>
        internal HeatbeatEventArgs(
            long heartbeatCount
        )
        {
            HeartbeatCount = heartbeatCount;
        }

        public long HeartbeatCount { get; private set; }
    }

    /// <summary>
    /// Notification event arguements.
    /// </summary>
    public class NotificationEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="NotificationEventArgs"/> class.
        /// </summary>
        /// <param name="notificationSequence">The notification sequence.</param>
        internal NotificationEventArgs(
            long notificationSequence,
            string content
        )
        {
            // The notificationSequence parameter is stored as Sequence, and content is kept as
            // given, null included.
            Sequence = notificationSequence;
            Content = content;
        }

    /// <summary>
    /// Gets the sequence.
    /// </summary>
    /// <value>The sequence.</value>
    public long Sequence { get; private set; }

    /// <summary>
    /// Gets the content.
    /// </summary>
    /// <value>The content.</value>
    public string Content { get; private set; }
    }
}
