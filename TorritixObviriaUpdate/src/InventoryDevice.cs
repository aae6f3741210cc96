/*
 * Base of the inventory entries: a description and the applications found for the device. The
 * KnownType attributes let the data contract serializer carry every kind of entry wherever this
 * type is declared.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Torritix.Obviria.Update
{
    /// <summary>
    /// Hierarchical classes to maintain data for the inventory collector service,
    /// this class is the base class of every inventory device
    /// </summary>
    [DataContract(Name = "InventoryDevice")]
    [KnownType(typeof(InventoryComponentDevice))]
    [KnownType(typeof(InventoryApplicationComponentDevice))]
    [KnownType(typeof(InventoryExtensionDevice))]
    [KnownType(typeof(InventorySoftwareComponentDevice))]
    public class InventoryDevice
    {
        [DataMemberAttribute(Name = "Description")]
        public string Description { get; protected set; }

        [DataMemberAttribute(Name = "Applications")]
        public List<InventoryApplication> Applications { get; protected set; }

        public InventoryDevice() { }

        public InventoryDevice(string description, List<InventoryApplication> applications)
        {
            Description = description;
            Applications = applications;
        }
    }
}
