/*
 * Thrown when stored registry data has a shape that cannot belong to the requested type, such as a
 * plain string where an array is expected, or when a value has no registry mapping.
 */
using System;

namespace Torritix.Obviria.Configuration.Storage
{
    public class StorageIntegrityException : ConfigurationException
    {
        #region Constructors

        public StorageIntegrityException()
            : base()
        {
        }

        public StorageIntegrityException(String message)
            : base(message)
        {
        }

        public StorageIntegrityException(String message, Exception innerException)
            : base(message, innerException)
        {
        }

        #endregion
    }
}
