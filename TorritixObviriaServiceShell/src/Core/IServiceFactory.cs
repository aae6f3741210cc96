using System;

namespace Torritix.Obviria.ServiceShell.Core
{
    /// <summary>
    /// Opens channels to the service contracts of one principal.
    /// </summary>
    public interface IServiceFactory
    {
        /// <summary>
        /// Opens a channel to contract T; disposing the result releases the channel.
        /// </summary>
        IDisposable Create<T>(out T contract);
    }
}
