/*
 * Exception for an invalid driver package, plus a static helper that recognizes the same condition
 * after it has crossed a WCF boundary as a fault.
 */
using System;
using System.ServiceModel;

namespace Torritix.Obviria.Update
{
    public class InvalidDriverPackageException : Exception
    {
        public InvalidDriverPackageException()
        : base()
        {
        }

        public InvalidDriverPackageException(string message)
            : base(message)
        {
        }

        public InvalidDriverPackageException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        public static Boolean IsInvalidDriverPackageException(Exception ex, out string adrInvalidDriverPackExMsg)
        {
            adrInvalidDriverPackExMsg = null;
            // GetBaseException walks to the innermost exception, so a fault wrapped inside other
            // exceptions is still found.
            Exception baseEx = ex.GetBaseException();
            // Only a FaultException<ExceptionDetail> whose detail type equals this class's full
            // name matches; a local InvalidDriverPackageException instance does not.
            Boolean isInvalidDriverPackageEx = (baseEx is FaultException<ExceptionDetail>) && ((FaultException<ExceptionDetail>)baseEx).Detail.Type.Equals(typeof(InvalidDriverPackageException).FullName);
            if (isInvalidDriverPackageEx)
            {
                // The out message stays null unless a match is found.
                adrInvalidDriverPackExMsg = baseEx.Message;
            }
            return isInvalidDriverPackageEx;
        }
    }
}
