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
    /// Runs a client action against the update service for one fixed application, after checking
    /// that the service state allows it. Unlike SupportAssistClientHandler it neither waits on an
    /// unavailable or busy service nor checks the busy owner.
    /// </summary>
    public sealed class InstanceHandler
    {
        /// <summary>
        /// Milliseconds between state polls while waiting for the service to leave Starting.
        /// </summary>
        const int POLL_INTERVAL = 50;

        static readonly ILog _Logger = LogManager.GetLogger(typeof(InstanceHandler));

        readonly ServiceStateMonitor _monitor;

        /// <summary>
        /// Every UpdateClient this handler creates is built from this value, so replacing it
        /// changes the identity of later operations.
        /// </summary>
        public ApplicationInfo _applicationInfo;

        /// <summary>
        /// This property controls how long to wait for a busy service to become available
        /// to conduct the operation
        /// </summary>
        public TimeSpan StartTimeout { get; set; } = TimeSpan.FromSeconds(30);

        /// <summary>
        /// This constructor builds an instance handler for the given application.
        /// </summary>
        /// <param name="applicationInfo">The application on whose behalf operations are executed</param>
        public InstanceHandler(ApplicationInfo applicationInfo)
        {
            _applicationInfo = applicationInfo;
            _monitor = StateMonitorFactory.GetInstance();
        }

        /// <summary>
        /// Prechecks done before performing service operation
        /// </summary>
        /// <param name="checkForBusy"></param>
        void PrecheckServiceState(bool checkForBusy)
        {
            // Get the current service state
            ServiceStateMonitor.ServiceStates currentState = _monitor.CurrentServiceState;

            // If the service is stopping or stopped, don't even consider any action
            if (ServiceStateMonitor.IsStopping(currentState) || ServiceStateMonitor.IsStopped(currentState))
            {
                _Logger.Debug("Execute client operation was blocked because the service is stopping or stopped.");
                throw new ServiceBlockedException();
            }

            // If the service state is starting, wait for it to be started before doing anything
            if (currentState == ServiceStateMonitor.ServiceStates.Starting)
            {
                _Logger.Debug($"Execute client operation is waiting for the service to start.");
                // The deadline is fixed once on entry, so with the default 30 seconds and 50 ms
                // polls the loop reads the state at most about 600 times.
                var startTimeout = DateTime.UtcNow + StartTimeout;
                // If the deadline passes while still Starting, execution falls through to the busy
                // checks with the Starting state rather than throwing.
                while (currentState == ServiceStateMonitor.ServiceStates.Starting &&
                       DateTime.UtcNow < startTimeout)
                {
                    Thread.Sleep(POLL_INTERVAL);
                    currentState = _monitor.CurrentServiceState;
                }
            }

            // If the caller specifies no busy check, don't call any busy check routines or
            // wait for a busy service.
            if (checkForBusy)
            {
                // When a self update is in progress, it cannot be blocked
                if (ServiceStateMonitor.IsSelfOrChainedUpdate(currentState))
                {
                    _Logger.Debug($"Execute client operation was blocked because a self update is in progress.");
                    throw new ServiceBlockedException();
                }

                // If the service is in a specialized restart state, it is blocked.
                if (ServiceStateMonitor.IsRestart(currentState))
                {
                    _Logger.Debug($"Execute client operation was blocked because the service is in a restart state.");
                    throw new ServiceBlockedException();
                }

                // If the service is in a busy state (doing an update), don't even try an operation because it can't be blocked
                if (ServiceStateMonitor.IsBusyState(currentState))
                {
                    _Logger.Debug($"Execute client operation was blocked because the service is busy.");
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
        public void ExecuteClient(Action<UpdateClient> action, bool checkForBusy)
        {
            // Runs before the client is created, so a blocked or busy service throws
            // ServiceBlockedException or ServiceBusyException without opening a connection.
            PrecheckServiceState(checkForBusy);

            try
            {
                using (UpdateClient client = new UpdateClient(_applicationInfo))
                {
                    action(client);
                }
            }
            catch (AggregateException ae)
            {
                // The cancellation exception is expected when the service goes down 
                var monitor = _monitor;
                var state = monitor.CurrentServiceState;
                if (ServiceStateMonitor.IsStopping(state) || ServiceStateMonitor.IsStopped(state))
                {
                    // Disable logging of this exception
                    LogManager.IsExceptionEnabled = false;
                    _Logger.Debug("The client operation ended because the service is stopping or is stopped.");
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
                // A fault whose message contains the all-zero GUID text is rethrown without
                // logging. Any other fault is logged and rethrown.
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
        /// Same contract as ExecuteClient, but the action runs on a thread-pool thread. The
        /// precheck, including its up-to-30-second wait, still runs synchronously on the caller's
        /// thread before the first await.
        /// </summary>
        public async Task ExecuteClientTask(Action<UpdateClient> action, bool checkForBusy)
        {
            PrecheckServiceState(checkForBusy);

            try
            {
                using (UpdateClient client = new UpdateClient(_applicationInfo))
                {
                    // The client is disposed only after the awaited action finishes, so the action
                    // must not keep the client for later use.
                    await Task.Run(() =>
                    {
                        action(client);
                    }).ConfigureAwait(false);
                }
            }
            catch (AggregateException ae)
            {
                // The cancellation exception is expected when the service goes down 
                var monitor = _monitor;
                var state = monitor.CurrentServiceState;
                if (ServiceStateMonitor.IsStopping(state) || ServiceStateMonitor.IsStopped(state))
                {
                    // Disable logging of this exception
                    LogManager.IsExceptionEnabled = false;
                    _Logger.Debug("The client operation ended because the service is stopping or is stopped.");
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
    }
}
