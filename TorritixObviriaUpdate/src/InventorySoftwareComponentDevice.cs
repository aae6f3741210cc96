/*
 * Inventory entry for a software component, identified by a class id string on top of
 * InventoryDevice's description and applications.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Torritix.Obviria.Update
{
    /// <summary>
    /// This is the software component device class that is returned from inventory collection. 
    /// </summary>
    [DataContract(Name = "InventorySoftwareComponentDevice")]
    public class InventorySoftwareComponentDevice : InventoryDevice
    {
        /// <summary>
        /// The data member name is matched exactly as written, so editing it, even its spacing,
        /// changes the wire contract.
        /// </summary>
        [DataMemberAttribute(Name = "softwareComponentClassID ")]
        public string SoftwareComponentClassID { get; protected set; }
        public InventorySoftwareComponentDevice() : base() { }

        public InventorySoftwareComponentDevice(string softwareComponentClassID, string description, List<InventoryApplication> applications)
            : base(description, applications)
        {
            this.SoftwareComponentClassID = softwareComponentClassID;
        }
    }
}
