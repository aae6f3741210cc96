/*
 * Base inventory entry for hardware components, keyed by a numeric component id and an optional
 * service tag on top of InventoryDevice's description and applications. The KnownType attributes
 * let the data contract serializer carry TPM and ACPI PnP entries wherever this type is declared.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Torritix.Obviria.Update
{
    /// <summary>
    /// Hierarchical classes to maintain data for the inventory collector service, 
    /// this class is the base class for the component class type of inventory device
    /// </summary>
    [DataContract(Name = "InventoryComponentDevice")]
    [KnownType(typeof(InventoryTpmDevice))]
    [KnownType(typeof(InventoryAcpiPnpDevice))]
    public class InventoryComponentDevice : InventoryDevice
    {
        [DataMemberAttribute(Name = "ComponentId")]
        public uint ComponentId { get; protected set; }

        [DataMemberAttribute(Name = "ServiceTag")]
        public string ServiceTag { get; protected set; }

        public InventoryComponentDevice() : base() { }

        /// <summary>
        /// serviceTag defaults to null. InventoryTpmDevice's constructor never passes one, so its
        /// entries carry a null tag.
        /// </summary>
        public InventoryComponentDevice(uint componentId, string description, List<InventoryApplication> applications, string serviceTag = null)
                            : base(description, applications)
        {
            ComponentId = componentId;
            ServiceTag = serviceTag;
        }
    }
}
