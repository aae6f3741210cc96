/*
 * Result of a catalog support check, carrying one boolean on top of OperationResult.
 */
using System;
using System.Runtime.Serialization;

namespace Torritix.Obviria.Update
{
    /// <summary>
    /// Represents the result of a catalog support check
    /// </summary>
    [Serializable]
    [DataContract(Name = "IsTorritixCatalogSupportedResult")]
    public class IsTorritixCatalogSupportedResult : OperationResult
    {
        [DataMemberAttribute(Name = "IsTorritixCatalogSupported")]
        public bool IsTorritixCatalogSupported { get; protected set; }

        /// <summary>
        /// Leaves the flag at false, so code that builds an instance this way reads the catalog as
        /// unsupported.
        /// </summary>
        public IsTorritixCatalogSupportedResult() : base()
        {
        }

        public IsTorritixCatalogSupportedResult(bool isTorritixCatalogSupported) : base()
        {
            IsTorritixCatalogSupported = isTorritixCatalogSupported;
        }
    }
}
