using System;
using System.ServiceModel;
using System.Threading;

using Torritix.Obviria.Logger;
using Torritix.Obviria.ServiceShell.Core;

namespace Torritix.App.Core.ServiceAccessor
{
    /// <summary>
    /// Wraps one contract instance from a factory and runs a command on it with retries only for
    /// unreachable endpoints. The channel is released after ExecuteCommand, so each handler serves
    /// a single ExecuteCommand call.
    /// </summary>
    public sealed class ServiceHandler<T>
    {
        private static readonly ILog _Logger = LogManager.GetLogger(typeof(ServiceHandler<T>));

        private IServiceFactory _serviceFactory;
        private IDisposable disposableReleaser = null;
        private T contract = default(T);

        /// <summary>
        /// This constructor builds an handler and creates the service contract.
        /// </summary>
        /// <param name="serviceFactory">The factory used to create the service contract</param>
        public ServiceHandler(IServiceFactory serviceFactory)
        {
            _serviceFactory = serviceFactory;
            // The channel is opened in the constructor, so creating a handler already connects.
            disposableReleaser = _serviceFactory.Create(out contract);
        }

        /// <summary>
        /// This method is called to connect to the primary service and to attempt to execute a task.
        /// A ServiceContractClosedException is a normal occurrance.
        /// Other exceptions should be considered fatal, and the client will exit.
        /// </summary>
        /// <param name="action">An application defined action to be executed</param>
        public void ExecuteCommand(Action<T> action, int tryCount = 3)
        {
            try
            {
                var retryTimeout = 1;
                for (var i = 0; i < tryCount; i++)
                {
                    // The sleep before each retry grows 6, 11 seconds, so the default three tries
                    // wait about 17 seconds in total.
                    retryTimeout += 5;

                    var sleepDuration = TimeSpan.FromSeconds(retryTimeout);

                    try
                    {
                        action(contract);
                        return;
                    }
                    catch (EndpointNotFoundException ex)
                    {
                        _Logger.Error("Endpoint Not Found Exception Occurred.", ex);
                        // The last failure reaches the caller, so a command that never ran is
                        // not taken for one that succeeded.
                        if (i == tryCount - 1)
                        {
                            throw;
                        }
                        Thread.Sleep(sleepDuration);
                        disposableReleaser?.Dispose();
                        // The contract is recreated after each endpoint failure, so the action
                        // always runs against a fresh channel.
                        disposableReleaser = _serviceFactory.Create(out contract);
                    }
                    catch (Exception ex)
                    {
                        _Logger.Error("Exception Occurred.", ex);
                        // Any other exception is logged and rethrown without retrying.
                        throw;
                    }
                }
            }
            finally
            {
                
                // Releases the channel after one command. A later ExecuteCommand call would use a
                // released contract.
                disposableReleaser?.Dispose();
                
            }
        }

        ~ServiceHandler()
        {
            disposableReleaser?.Dispose();
        }

    }
}
