/*
 * Raised by BlobHelper.ConvertBlob when the creation time a blob carries is not a valid time or
 * lies after the current time.
 */
using System;

namespace Torritix.Obviria.FrameworkCore.Utility
{
    /// <summary>
    /// The encrypted data is no longer, or not yet, valid.
    /// </summary>
    public class DataExpiredException : Exception
    {
        public DataExpiredException()
        {
        }

        public DataExpiredException(string message)
            : base(message)
        {
        }

        public DataExpiredException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
