/*
 * Client-side exception for an operation refused while a reboot is pending. As an
 * UpdateOperationException it is caught by handlers for that base, and it cannot be subclassed.
 */
using System;

namespace Torritix.Obviria.Update
{
    /// <summary>
    /// This is the client side version of the reboot pending exception. 
    /// </summary>
    public sealed class RebootPendingException : UpdateOperationException
    {
        public RebootPendingException()
            : base()
        {
        }

        public RebootPendingException(string message)
            : base(message)
        {
        }

        public RebootPendingException(string message,
                                      Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
