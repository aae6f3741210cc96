using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using Microsoft.Win32;

using Torritix.Obviria.ServiceShell.Core;

namespace Torritix.Obviria.Configuration
{
    /// <summary>
    /// Follows the state of the update service. The service-context monitor publishes the state;
    /// every client-context monitor of the process follows it and raises StateChangedEvent on its
    /// own thread. A client that cannot reach the service reads Unknown.
    /// </summary>
    public sealed class ServiceStateMonitor : IDisposable
    {
        #region Enums
        /// <summary>
        /// The states of the service.
        /// </summary>
        public enum ServiceStates
        {
            Unknown,
            Unavailable,
            Starting,
            Available,
            Busy,
            ApplyApprovedUpdates,
            ChainedApplyApprovedUpdates,
            SelfUpdate,
            ChainedSelfUpdate,
            RebootNeeded,
            Restart,
            Stopping,
            Stopped,
            SelfUpdateStopped
        }

        /// <summary>
        /// The kind of operation the service is busy with.
        /// </summary>
        public enum OperationCategory
        {
            Interactive,
            LongRunning
        }

        /// <summary>
        /// Whether the remaining duration of the busy operation is known.
        /// </summary>
        public enum EstimatedDuration
        {
            Indeterminate,
            Deterministic
        }
        #endregion

        #region Locals
        private static readonly object _Lock = new object();
        private static ServiceStates _PublishedState = ServiceStates.Unknown;
        private static float _BlockedProgress;
        private static long _Sequence;
        private static DateTime _TransitionTime;
        private static Version _ServiceVersion;

        private readonly bool _Connected;
        private readonly Thread _FollowThread;
        private bool _Disposed;
        #endregion

        /// <summary>
        /// Creates a monitor. A service-context monitor publishes the service's state; a
        /// client-context monitor connects to the service and follows that state.
        /// </summary>
        public ServiceStateMonitor(bool isServiceContext)
        {
            if (isServiceContext)
            {
                _ServiceVersion = Assembly.GetEntryAssembly()?.GetName().Version;
                _Connected = true;
                return;
            }

            try
            {
                ServiceFactoryPool.Get("Update.Principal");
            }
            catch (Exception)
            {
                // The service cannot be reached, so the state stays Unknown.
                return;
            }

            _Connected = true;
            _FollowThread = new Thread(FollowPublishedState) { IsBackground = true, Name = "ServiceStateMonitor" };
            _FollowThread.Start(CurrentServiceState);
        }

        #region Events
        /// <summary>
        /// Raised on the monitor's thread when the service state changes.
        /// </summary>
        public event EventHandler<ServiceStateChangedEventArgs> StateChangedEvent;

        /// <summary>
        /// Raised when the service reports the progress of an operation.
        /// </summary>
        public event EventHandler<OperationProgressChangedEventArgs> ProgressChangedEvent;

        /// <summary>
        /// Raised when the service reports a heartbeat.
        /// </summary>
        public event EventHandler<HeatbeatEventArgs> HeartbeatEvent;
        #endregion

        #region Properties
        /// <summary>
        /// The state the service published; Unknown while the service cannot be reached.
        /// </summary>
        public ServiceStates CurrentServiceState
        {
            get
            {
                lock (_Lock)
                {
                    return _Connected ? _PublishedState : ServiceStates.Unknown;
                }
            }
        }

        /// <summary>
        /// True while Windows is in its Out-of-Box Experience.
        /// </summary>
        public bool IsOOBEInProgress => Equals(Registry.GetValue(@"HKEY_LOCAL_MACHINE\SYSTEM\Setup", "OOBEInProgress", 0), 1);

        /// <summary>
        /// True when the service can start an operation.
        /// </summary>
        public bool IsAvailable => CurrentServiceState == ServiceStates.Available;

        /// <summary>
        /// The version of the service; null while the service cannot be reached.
        /// </summary>
        public Version ServiceVersion => _Connected ? _ServiceVersion : null;

        /// <summary>
        /// The busy state, as text, while the service is busy; else null.
        /// </summary>
        public string BusyStateInfo => IsBusyState(CurrentServiceState) ? CurrentServiceState.ToString() : null;

        /// <summary>
        /// The kind of the busy operation: the service's operations are asked for by clients.
        /// </summary>
        public OperationCategory BusyCategory => OperationCategory.Interactive;

        /// <summary>
        /// The remaining duration of the busy operation, which the service does not estimate.
        /// </summary>
        public EstimatedDuration RemainingDuration => EstimatedDuration.Indeterminate;

        /// <summary>
        /// The names to hide in logs: the user running the process.
        /// </summary>
        public IEnumerable<string> UserNames => new[] { Environment.UserName };
        #endregion

        #region Static predicates
        /// <summary>
        /// True when the service is starting.
        /// </summary>
        public static bool IsStarting(ServiceStates state) => state == ServiceStates.Starting;

        /// <summary>
        /// True when the service is stopping.
        /// </summary>
        public static bool IsStopping(ServiceStates state) => state == ServiceStates.Stopping;

        /// <summary>
        /// True when the service has stopped, for a self update or otherwise.
        /// </summary>
        public static bool IsStopped(ServiceStates state) => state == ServiceStates.Stopped || IsSelfUpdateStopped(state);

        /// <summary>
        /// True when the service has stopped to let its self update install.
        /// </summary>
        public static bool IsSelfUpdateStopped(ServiceStates state) => state == ServiceStates.SelfUpdateStopped;

        /// <summary>
        /// True while the service updates itself, alone or chained after applying updates.
        /// </summary>
        public static bool IsSelfOrChainedUpdate(ServiceStates state) => state == ServiceStates.SelfUpdate || state == ServiceStates.ChainedSelfUpdate;

        /// <summary>
        /// True when an earlier operation needs a reboot to complete.
        /// </summary>
        public static bool IsRebootNeeded(ServiceStates state) => state == ServiceStates.RebootNeeded;

        /// <summary>
        /// True while the service restarts.
        /// </summary>
        public static bool IsRestart(ServiceStates state) => state == ServiceStates.Restart;

        /// <summary>
        /// True while the service runs an operation and cannot start another.
        /// </summary>
        public static bool IsBusyState(ServiceStates state) => state == ServiceStates.Busy;

        /// <summary>
        /// The completed fraction (0 to 1) of the blocking work the service published with the
        /// given state; 0 when the service is in another state.
        /// </summary>
        public static float GetBlockedProgress(ServiceStates state)
        {
            lock (_Lock)
            {
                return state == _PublishedState ? _BlockedProgress : 0f;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// A property of the busy operation; null, as the service publishes none.
        /// </summary>
        public string GetBusyProperty(string name)
        {
            return null;
        }

        /// <summary>
        /// Publishes the service's state, with the completed fraction of the blocking work, to
        /// the client monitors of the process.
        /// </summary>
        public void PublishState(ServiceStates state, float blockedProgress = 0f)
        {
            lock (_Lock)
            {
                _BlockedProgress = blockedProgress;
                if (_PublishedState != state)
                {
                    _PublishedState = state;
                    _Sequence++;
                    _TransitionTime = DateTime.Now;
                    Monitor.PulseAll(_Lock);
                }
            }
        }

        /// <summary>
        /// Stops following the state and waits briefly for the monitor's thread to end, except on
        /// that thread itself, since an event handler may dispose the monitor.
        /// </summary>
        public void Dispose()
        {
            lock (_Lock)
            {
                _Disposed = true;
                Monitor.PulseAll(_Lock);
            }

            // The follow thread ends before the process may exit, unless Dispose runs on it (as
            // when a state-change handler exits the program).
            if (_FollowThread != null && _FollowThread != Thread.CurrentThread)
            {
                _FollowThread.Join(1000);
            }
        }

        private void FollowPublishedState(object knownState)
        {
            var priorState = (ServiceStates)knownState;
            while (true)
            {
                ServiceStateChangedEventArgs args;
                lock (_Lock)
                {
                    while (!_Disposed && _PublishedState == priorState)
                    {
                        Monitor.Wait(_Lock);
                    }

                    if (_Disposed)
                    {
                        return;
                    }

                    args = new ServiceStateChangedEventArgs(priorState, _PublishedState, _Sequence, _TransitionTime, false);
                }

                priorState = args.NewState;
                StateChangedEvent?.Invoke(this, args);
            }
        }
        #endregion
    }
}
