/*
 * Client-side exception for a busy service, caught by UpdateOperationException handlers. Its
 * static check delegates to ExceptionUtility.CheckExceptionType to recognize it inside another
 * exception.
 */
using System;

namespace Torritix.Obviria.Update
{
    /// <summary>
    /// This is the client side exception for service busy conditions.
    /// </summary>
    public sealed class ServiceBusyException : UpdateOperationException
    {
        public ServiceBusyException()
            : base()
        {
        }

        public ServiceBusyException(string message)
            : base(message)
        {
        }

        public ServiceBusyException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        public static bool IsServiceBusyException(Exception ex, out string serviceBusyExMsg)
        {
            return ExceptionUtility.CheckExceptionType<ServiceBusyException>(ex, out serviceBusyExMsg);
        }
    }
}
