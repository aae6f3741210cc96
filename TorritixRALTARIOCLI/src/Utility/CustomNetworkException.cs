/*
 * Base of the network-share errors (an invalid source, a share that cannot be connected) that the
 * apply-updates console reports by their message.
 */
using System;

namespace Torritix.RALTARIO.CLI.Utilities.NetworkShare.Exceptions
{
    /// <summary>
    /// A network source or share could not be used.
    /// </summary>
    public class CustomNetworkException : Exception
    {
        public CustomNetworkException()
        {
        }

        public CustomNetworkException(string message)
            : base(message)
        {
        }

        public CustomNetworkException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
