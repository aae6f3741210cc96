using System;
using System.ServiceModel;
using System.Threading;
using System.Threading.Tasks;

using Torritix.Obviria.Configuration;
using Torritix.Obviria.FrameworkCore;
using Torritix.Obviria.Logger;
using Torritix.Obviria.Update;
using Torritix.Obviria.UpdateClient;

using Torritix.App.Core.Configuration;

namespace Torritix.App.Core.ServiceAccessor
{
    /// <summary>
    /// Runs client actions against the update service for any application. Before each action it
    /// may wait for an unavailable, starting or busy service, then refuses if the state still does
    /// not allow work.
    /// </summary>
    public sealed class SupportAssistClientHandler : IDisposable
    {
        /// <summary>
        /// Milliseconds between state polls in all three wait loops.
        /// </summary>
        const int POLL_INTERVAL = 50;

        static readonly ILog _Logger = LogManager.GetLogger(typeof(SupportAssistClientHandler));

        readonly ServiceStateMonitor _Monitor;

        /// <summary>
        /// This property controls how long to wait for the service to complete
        /// the current operation that is in progress from another start once it is allowed to execute.
        /// RemainingDuration must be Deterministic.
        /// </summary>
        public TimeSpan BusyTimeout { get; set; } = TimeSpan.FromMinutes(5);

        /// <summary>
        /// This property controls how long to wait for a busy service to become available
        /// to conduct the operation
        /// </summary>
        public TimeSpan StartTimeout { get; set; } = TimeSpan.FromSeconds(30);

        /// <summary>
        /// This property controls how long to wait for an unavailable service to become available
        /// before attempting to conduct the operation anyway.
        /// </summary>
        public TimeSpan UnavailableTimeout { get; set; } = TimeSpan.FromMinutes(2);

        /// <summary>
        /// This constructor builds a client handler and subscribes to the service state monitor events.
        /// </summary>
        internal SupportAssistClientHandler()
        {
            // The monitor's events are never unsubscribed here. Disposal relies on
            // StateMonitorFactory.Dispose to release the monitor.
            _Monitor = StateMonitorFactory.CreateClientInstance();
            _Monitor.StateChangedEvent += Monitor_StateChangedEvent;
            _Monitor.ProgressChangedEvent += Monitor_ProgressChangedEvent;
            _Monitor.HeartbeatEvent += (s, e) =>
            {
                _Logger.Debug($"Received heartbeat event number {e.HeartbeatCount}");
            };
        }

        /// <summary>
        /// Prechecks before doing any other setup
        /// </summary>
        /// <param name="checkForBusy"></param>
        void PrecheckServiceState(ApplicationInfo appInfo, bool checkForBusy)
        {

            // Get the current service state
            ServiceStateMonitor.ServiceStates currentState = _Monitor.CurrentServiceState;

            // Wait for a limited period for an unavailable service to become available
            if (currentState == ServiceStateMonitor.ServiceStates.Unavailable)
            {
                _Logger.Debug($"Execute client operation is waiting for the service to become available");
                var unavailableTimeout = DateTime.UtcNow + UnavailableTimeout;
                // With the default 2 minutes, this loop blocks the caller for up to about 2400
                // polls.
                while (currentState == ServiceStateMonitor.ServiceStates.Unavailable &&
                    DateTime.UtcNow < unavailableTimeout)
                {
                    Thread.Sleep(POLL_INTERVAL);
                    currentState = _Monitor.CurrentServiceState;
                }

                // If the service is still not available, go and try the operation anyway.  The service
                // may have someone served up to run a restart after isntallation.
                if (currentState == ServiceStateMonitor.ServiceStates.Unavailable)
                {
                    _Logger.Debug($"Execute client operation is proceeding because the service remains unavailable");
                    // Returning here skips every later check, including stopped, busy and owner
                    // checks, so the operation runs even though the service state is unknown.
                    return;
                }
            }

            // If the service is stopping or stopped, don't even consider any action
            if (ServiceStateMonitor.IsStopping(currentState) || ServiceStateMonitor.IsStopped(currentState))
            {
                _Logger.Debug($"Execute client operation was blocked because the service is stopping or stopped");
                throw new ServiceBlockedException();
            }

            // If the service state is starting, wait for it to be started before doing anything
            if (currentState == ServiceStateMonitor.ServiceStates.Starting)
            {
                _Logger.Debug($"Execute client operation is waiting for the service to start");
                // On timeout the state may still be Starting, and the busy checks below then
                // evaluate that Starting state.
                var startTimeout = DateTime.UtcNow + StartTimeout;
                while (currentState == ServiceStateMonitor.ServiceStates.Starting &&
                       DateTime.UtcNow < startTimeout)
                {
                    Thread.Sleep(POLL_INTERVAL);
                    currentState = _Monitor.CurrentServiceState;
                }
            }

            // If the caller specifies no busy check, don't call any busy check routines or
            // wait for a busy service.
            if (checkForBusy)
            {
                // When a self update is in progress, it cannot be blocked
                if (ServiceStateMonitor.IsSelfOrChainedUpdate(currentState))
                {
                    _Logger.Debug($"Execute client operation was blocked because a self update is in progress");
                    throw new ServiceBlockedException();
                }

                // If the service is in a specialized restart state, it is blocked.
                if (ServiceStateMonitor.IsRestart(currentState))
                {
                    _Logger.Debug($"Execute client operation was blocked because the service is in a restart state");
                    throw new ServiceBlockedException();
                }

                // If the service is in a busy state (doing an update), don't even try an operation because it can't be blocked
                if (ServiceStateMonitor.IsBusyState(currentState))
                {
                    // If the busy operation is owned by the same client, it may not start another one.
                    string owner = _Monitor.GetBusyProperty("Owner");
                    // A null application name is always rejected while the service is busy,
                    // because it is treated like a clash with the current owner. The owner value
                    // may itself be null and appears as empty text in the message.
                    if (appInfo.Name == null || appInfo.Name.Equals(owner))
                    {
                        throw new InvalidOperationException("This " + owner + " client may not execute two simultaneous operations on the service");
                    }

                    // If the calling application has indicated that it is willing to wait for a long time
                    // wait for some time for the service to become free. This is generally not required but
                    // is supported for cases where one operation queues another such as an install operation
                    // requeuing a subsequent probe operation when the install completes.
                    if (_Monitor.BusyCategory == ServiceStateMonitor.OperationCategory.LongRunning ||
                        _Monitor.RemainingDuration == ServiceStateMonitor.EstimatedDuration.Deterministic)
                    {
                        _Logger.Debug($"Execute client operation is waiting for the current operation to complete");
                        // With the default 5 minutes, a synchronous caller can block for up to
                        // StartTimeout plus BusyTimeout (about 5.5 minutes) after any earlier
                        // unavailable wait.
                        var busyTimeout = DateTime.UtcNow + BusyTimeout;
                        while (ServiceStateMonitor.IsBusyState(currentState) && DateTime.UtcNow < busyTimeout)
                        {
                            Thread.Sleep(POLL_INTERVAL);
                            currentState = _Monitor.CurrentServiceState;
                        }
                    }

                    // Still busy after the wait, or busy with no wait allowed, is reported as busy
                    // rather than blocked, so callers can tell a retryable case from a refusal.
                    if (ServiceStateMonitor.IsBusyState(currentState))
                    {
                        _Logger.Debug($"Execute client operation was blocked because the service is busy");
                        throw new ServiceBusyException();
                    }
                }

                // Enumerated states above did not show busy, but the service may indicate that it cannot start an operation right now.  Do not attempt to execute, but indicate busy.
                if (!_Monitor.IsAvailable)
                {
                    _Logger.Debug($"Execute client operation was blocked because the service is not able to conduct an operation at this time");
                    throw new ServiceBusyException();
                }
            }
        }

        /// <summary>
        /// This method is called to connect to the primary service and to attempt to execute a task.
        /// A ServiceContractClosedException is a normal occurrance.
        /// Other exceptions should be considered fatal, and the client will exit.
        /// </summary>
        /// <param name="action">An application defined action to be executed</param>
        /// <param name="checkForBusy">False if don't check for busy on entry.</param>
        public void ExecuteClient(ApplicationInfo appInfo, Action<UpdateClient> action, bool checkForBusy)
        {
            // appInfo is used both for the owner check and to build the client, so the owner check
            // matches the identity the operation runs under.
            PrecheckServiceState(appInfo, checkForBusy);

            try
            {
                // Create a client that knows how to track the service interaction
                using (UpdateClient client = new UpdateClient(appInfo))
                {
                    action(client);
                }
            }
            catch (AggregateException ae)
            {
                // The cancellation exception is expected when the service goes down 
                var monitor = _Monitor;
                var state = monitor.CurrentServiceState;
                if (ServiceStateMonitor.IsStopping(state) || ServiceStateMonitor.IsStopped(state))
                {
                    // Disable logging of this exception
                    LogManager.IsExceptionEnabled = false;
                    _Logger.Debug("The client operation ended because the service is stopping or is stopped");
                }
                else if (!(ae.InnerException is UpdateOperationCancellationException))
                {
                    _Logger.Error(ae.Message, ae);
                }

                // The ServiceAvailable event notifies the application, and the application should act appropriately.
                throw;
            }
            catch (FaultException ex)
            {
                // We log the message and throw exception as usual. The message should contain the report message id and be useful in
                // people reporting problems.
                var message = ex.Message;
                var emptyGuid = Guid.Empty;
                // Faults whose message contains the all-zero GUID text are rethrown without
                // logging.
                if (!message.Contains(emptyGuid.ToString()))
                {
                    _Logger.Error(ex.Message, ex);
                }
                throw;
            }
            catch (Exception ex)
            {
                _Logger.Error(ex.Message, ex);
                throw;
            }
        }

        /// <summary>
        /// The async variant still performs the possibly multi-minute precheck synchronously before
        /// the first await, so calling it from a UI thread blocks that thread.
        /// </summary>
        public async Task ExecuteClientTask(ApplicationInfo appInfo, Action<UpdateClient> action, bool checkForBusy)
        {
            PrecheckServiceState(appInfo, checkForBusy);

            try
            {
                // Create a client that knows how to track the service interaction
                using (UpdateClient client = new UpdateClient(appInfo))
                {
                    await Task.Run(() =>
                    {
                        action(client);
                    }).ConfigureAwait(false);
                }
            }
            catch (AggregateException ae)
            {
                // The cancellation exception is expected when the service goes down 
                var monitor = _Monitor;
                var state = monitor.CurrentServiceState;
                if (ServiceStateMonitor.IsStopping(state) || ServiceStateMonitor.IsStopped(state))
                {
                    // Disable logging of this exception
                    LogManager.IsExceptionEnabled = false;
                    _Logger.Debug("The client operation ended because the service is stopping or is stopped");
                }
                else if (!(ae.InnerException is UpdateOperationCancellationException))
                {
                    _Logger.Error(ae.Message, ae);
                }

                // The ServiceAvailable event notifies the application, and the application should act appropriately.
                throw;
            }
            catch (FaultException ex)
            {
                // We log the message and throw exception as usual. The message should contain the report message id and be useful in
                // people reporting problems.
                var message = ex.Message;
                var emptyGuid = Guid.Empty;
                if (!message.Contains(emptyGuid.ToString()))
                {
                    _Logger.Error(ex.Message, ex);
                }
                throw;
            }
            catch (Exception ex)
            {
                _Logger.Error(ex.Message, ex);
                throw;
            }
        }

        void Monitor_StateChangedEvent(object sender, ServiceStateChangedEventArgs e)
        {
            _Logger.Debug($"[{e.Sequence}] Service state changed from {e.PriorState} to {e.NewState} at {e.TransitionTime}");
            if (e.NewState == ServiceStateMonitor.ServiceStates.Available)
            {
                // This reads the version through StateMonitorFactory.GetInstance(), not through
                // this handler's own monitor.
                _Logger.Info($"The service Update module version is {StateMonitorFactory.GetInstance().ServiceVersion}");
            }
            else if (ServiceStateMonitor.IsBusyState(e.NewState))
            {
                // The as-cast assumes the sender is always a ServiceStateMonitor. Any other sender
                // would throw a NullReferenceException in the next line.
                var monitor = sender as ServiceStateMonitor;
                _Logger.Info($"[{e.Sequence}] [{e.TransitionTime}] The service started {monitor.BusyStateInfo}, category = {monitor.BusyCategory}, expected duration = {monitor.RemainingDuration}");
                _Logger.Info($"The operation owner is {monitor.GetBusyProperty("Owner")}");
            }
        }

        void Monitor_ProgressChangedEvent(object sender, OperationProgressChangedEventArgs e)
        {
            // The checks run in priority order. A canceled event is never logged as a fault, and a
            // fault raised after a cancel request is not logged as an error.
            if (e.Canceled)
            {
                _Logger.Info("The operation was canceled");
            }
            else if (e.Faulted && !e.CancelRequested)
            {
                _Logger.Error("The operation had a fault");
            }
            else if (e.Completed)
            {
                _Logger.Info("The operation has completed");
            }
            else
            {
                var cancelMessage = e.CancelRequested ? "Cancel requested for operation" : "Operation progress";
                _Logger.Info($"{cancelMessage}: " +
                              $"Item {e.ProgressItemName} number {e.CurrentItem} of {e.TotalItems}: " +
                              $"Bytes downloaded {e.BytesDownloaded} of {e.TotalBytesToDownload}: " +
                              $"Stage {e.Stage} is {e.StageCompletion * 100f} percent completed: " +
                              $"Overall completion {e.Completion * 100f} percent");
            }
        }

        public void Dispose()
        {
            // Disposes the state monitor factory as a whole, which affects every other user of it,
            // not only this handler.
            StateMonitorFactory.Dispose();
        }
    }
}
