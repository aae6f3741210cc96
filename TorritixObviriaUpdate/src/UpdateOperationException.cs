/*
 * Base class for the client-side update exceptions InvalidFilterException, RebootPendingException
 * and ServiceBusyException. InvalidDriverPackageException and RemoteDownloadException derive from
 * Exception instead, so handlers for this type do not catch them.
 */
using System;

namespace Torritix.Obviria.Update
{
    /// <summary>
    /// This is the base exception for the obviria operations to throw, though it 
    /// might throw more granular exception based on extensibility. 
    /// </summary>
    public class UpdateOperationException : Exception
    {
        public UpdateOperationException()
        {
        }

        public UpdateOperationException(string message) : base(message)
        {
        }

        public UpdateOperationException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
