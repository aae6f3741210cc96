using System;

namespace Torritix.Obviria.ServiceShell.Core
{
    /// <summary>
    /// The service of a principal is not installed.
    /// </summary>
    public class ServiceNotInstalledException : Exception
    {
        public ServiceNotInstalledException(string message)
            : base(message)
        {
        }
    }
}
