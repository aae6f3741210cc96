/*
 * Component inventory entry for a TPM, adding a flag that says whether the TPM is impacted.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Torritix.Obviria.Update
{
    /// <summary>
    /// This is the TPM class that is returned from inventory collection. 
    /// </summary>
    [DataContract(Name = "InventoryTpmDevice")]
    public class InventoryTpmDevice : InventoryComponentDevice
    {
        [DataMemberAttribute(Name = "IsTpmImpacted")]
        public bool IsTpmImpacted { get; protected set; }

        public InventoryTpmDevice() : base() { }

        /// <summary>
        /// No service tag is passed to the base, so ServiceTag stays null for entries built here.
        /// </summary>
        public InventoryTpmDevice(bool isTpmImpacted, uint componentId, string description, List<InventoryApplication> applications)
            : base(componentId, description, applications)
        {
            IsTpmImpacted = isTpmImpacted;
        }
    }
}
