/*
 * Tells whether an exception is of type T, either directly or as a WCF fault whose detail names T,
 * and hands back the matching message.
 */
using System;
using System.ServiceModel;

namespace Torritix.Obviria.Update
{
    public static class ExceptionUtility
    {
        /// <summary>
        /// This methods checks whether the exception (or the base exception) is of Type T or not.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="ex"></param>
        /// <param name="exceptionMessage"></param>
        /// <returns></returns>
        public static bool CheckExceptionType<T>(Exception ex, out string exceptionMessage)
        {
            // Check if the exception is an instance of T.
            if (ex is T)
            {
                exceptionMessage = ex.Message;
                return true;
            }

            // If it is not, then we will see whether the wrapping exception is FaultException<T> or not.
            exceptionMessage = null;
            // GetBaseException walks InnerException down to the innermost exception, so only that
            // one is checked for a fault, not any wrapper in between. The match compares T's full
            // type name with the string in ExceptionDetail.Type.
            Exception baseException = ex.GetBaseException();
            bool isThePreviousExceptionOfTypeT = (baseException as FaultException<ExceptionDetail> != null && ((FaultException<ExceptionDetail>)baseException).Detail.Type.Equals(typeof(T).FullName));
            if (isThePreviousExceptionOfTypeT)
            {
                exceptionMessage = baseException.Message;
            }

            // When the result is false, exceptionMessage is null.
            return isThePreviousExceptionOfTypeT;
        }
    }
}
