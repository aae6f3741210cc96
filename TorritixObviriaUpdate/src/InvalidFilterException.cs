/*
 * Client-side exception for a rejected filter. Because it derives from UpdateOperationException,
 * handlers that catch that base also catch it, and because it is sealed it cannot be specialized
 * further.
 */
using System;

namespace Torritix.Obviria.Update
{
    /// <summary>
    /// This is the client side version of the invalid filter exception. 
    /// </summary>
    public sealed class InvalidFilterException : UpdateOperationException
    {
        public InvalidFilterException()
            : base()
        {
        }

        public InvalidFilterException(string message)
            : base(message)
        {
        }

        public InvalidFilterException(string message,
                                      Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
