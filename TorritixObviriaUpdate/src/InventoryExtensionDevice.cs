/*
 * Inventory entry for an extension, identified by an extension id on top of InventoryDevice's
 * description and applications.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Torritix.Obviria.Update
{
    /// <summary>
    /// This is the extension device class that is returned from inventory collection. 
    /// </summary>
    [DataContract(Name = "InventoryExtensionDevice")]
    public class InventoryExtensionDevice : InventoryDevice
    {
        /// <summary>
        /// Serialized under the lower-camel wire name extensionID, which peers must match exactly.
        /// </summary>
        [DataMemberAttribute(Name = "extensionID")]
        public string ExtensionID { get; protected set; }

        public InventoryExtensionDevice() : base() { }

        public InventoryExtensionDevice(string extensionID, string description, List<InventoryApplication> applications, string serviceTag = null)
            : base(description, applications)
        {
            ExtensionID = extensionID;
        }
    }
}
