using System;

namespace Torritix.Obviria.ServiceShell.Core
{
    /// <summary>
    /// The service of a principal is installed but disabled.
    /// </summary>
    public class ServiceDisabledException : Exception
    {
        public ServiceDisabledException(string message)
            : base(message)
        {
        }
    }
}
