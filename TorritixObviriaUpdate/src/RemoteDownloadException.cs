/*
 * Exception for a failed remote download. It derives straight from Exception, so handlers for
 * UpdateOperationException do not catch it.
 */
using System;
using System.ServiceModel;

namespace Torritix.Obviria.Update
{
    public class RemoteDownloadException : Exception
    {
        public RemoteDownloadException() : base()
        { }

        public RemoteDownloadException(string message)
            : base(message)
        { }

        public RemoteDownloadException(string message, Exception innerException)
            : base(message, innerException)
        { }

        public static Boolean IsRemoteDownloadException(Exception ex, out string remoteDownloadExMsg)
        {
            // Delegates to ExceptionUtility.CheckExceptionType with this type as the type
            // argument.
            return ExceptionUtility.CheckExceptionType<RemoteDownloadException>(ex, out remoteDownloadExMsg);
        }
    }
}
