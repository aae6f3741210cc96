/*
 * Client-side exception for a service that cannot take requests (stopped, stopping, updating
 * itself or restarting). Its static check delegates to ExceptionUtility.CheckExceptionType to
 * recognize it inside another exception.
 */
using System;

namespace Torritix.Obviria.Update
{
    /// <summary>
    /// This is the client side exception for a blocked service.
    /// </summary>
    public sealed class ServiceBlockedException : UpdateOperationException
    {
        public ServiceBlockedException()
            : base()
        {
        }

        /// <summary>
        /// Whether the exception, or the fault it wraps, is a ServiceBlockedException.
        /// </summary>
        public static bool IsExceptionServiceInit(Exception ex)
        {
            string serviceBlockedExMsg;
            return ExceptionUtility.CheckExceptionType<ServiceBlockedException>(ex, out serviceBlockedExMsg);
        }
    }
}
