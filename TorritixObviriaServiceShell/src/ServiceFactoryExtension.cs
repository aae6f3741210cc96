using System;
using Torritix.Obviria.ServiceShell.Core;

namespace Torritix.Obviria
{
    /// <summary>
    /// Extensions of IServiceFactory.
    /// </summary>
    public static class ServiceFactoryExtension
    {
        /// <summary>
        /// Create with the contract passed by reference; the channel replaces its value.
        /// </summary>
        public static IDisposable Create<T>(this IServiceFactory factory, ref T contract)
        {
            return factory.Create(out contract);
        }
    }
}
