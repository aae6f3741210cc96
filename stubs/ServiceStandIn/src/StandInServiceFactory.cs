/*
 * Stand-in for the service channels to the Torritix client management service. The program's
 * configuration file names this type for the "Update.Principal", "Storage.Principal" and
 * "WindowsManagement.Principal" principals; the service runs in process (see StandInService).
 */
namespace Torritix.Obviria.ServiceStandIn
{
    using System;
    using Torritix.Obviria.ServiceShell.Core;

    /// <summary>
    /// Hands out the contracts of the in-process stand-in service.
    /// </summary>
    public sealed class StandInServiceFactory : IServiceFactory
    {
        #region Fields

        private readonly StandInService _Service;

        #endregion

        #region Constructors

        /// <summary>
        /// Starts the process-wide stand-in service, once.
        /// </summary>
        public StandInServiceFactory()
        {
            _Service = StandInService.Instance;
        }

        #endregion

        #region IServiceFactory

        /// <summary>
        /// Hands out the service object for contract T; disposing the result releases nothing.
        /// </summary>
        public IDisposable Create<T>(out T contract)
        {
            contract = (T)_Service.GetContract(typeof(T));
            return new Channel();
        }

        #endregion

        #region Channel

        private sealed class Channel : IDisposable
        {
            public void Dispose()
            {
            }
        }

        #endregion
    }
}
