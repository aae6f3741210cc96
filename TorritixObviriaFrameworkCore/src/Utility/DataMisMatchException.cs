/*
 * Raised by BlobHelper.ConvertBlob when a blob does not authenticate with the key given: the key is
 * not the one that made it, or the blob was altered.
 */
using System;

namespace Torritix.Obviria.FrameworkCore.Utility
{
    /// <summary>
    /// The encrypted data does not match the key it is opened with.
    /// </summary>
    public class DataMisMatchException : Exception
    {
        public DataMisMatchException()
        {
        }

        public DataMisMatchException(string message)
            : base(message)
        {
        }

        public DataMisMatchException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
