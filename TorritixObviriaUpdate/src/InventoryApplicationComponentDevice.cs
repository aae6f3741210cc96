/*
 * Inventory entry for an application component, adding a package family name to the description
 * and application list that InventoryDevice holds.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Torritix.Obviria.Update
{
    /// <summary>
    /// This is the application component device class that is returned from inventory collection. 
    /// </summary>
    [DataContract(Name = "InventoryApplicationComponentDevice")]
    public class InventoryApplicationComponentDevice : InventoryDevice
    {
        /// <summary>
        /// The wire name starts in lower case, unlike most members here, and peers must match it
        /// exactly.
        /// </summary>
        [DataMemberAttribute(Name = "packageFamilyName")]
        public string PackageFamilyName { get; protected set; }

        public InventoryApplicationComponentDevice() : base() { }

        public InventoryApplicationComponentDevice(string packageFamilyName, string description, List<InventoryApplication> applications)
            : base(description, applications)
        {
            PackageFamilyName = packageFamilyName;
        }
    }
}
