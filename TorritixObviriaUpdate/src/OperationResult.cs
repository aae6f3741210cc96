/*
 * Base of every result that GetOperationResult returns. The KnownType list lets a WCF contract
 * typed as this class carry the listed subclasses.
 */
using System;
using System.Runtime.Serialization;

namespace Torritix.Obviria.Update
{
    /// <summary>
    /// Result of a service operation.
    /// </summary>
    [Serializable]
    [DataContract(Name = "OperationResult")]
    [KnownType(typeof(ApplicableUpdatesData))]
    [KnownType(typeof(ExtendedApplicableUpdatesData))]
    [KnownType(typeof(ApplicableIsvUpdatesData))]
    [KnownType(typeof(ApplicablePdkAndIsvUpdatesData))]
    [KnownType(typeof(ApplyOperationResult))]
    [KnownType(typeof(InventoryData))]
    [KnownType(typeof(IsTorritixCatalogSupportedResult))]
    [KnownType(typeof(PendingInstallUpdatesData))]
    public class OperationResult
    {
        public OperationResult()
        {
        }
    }
}
