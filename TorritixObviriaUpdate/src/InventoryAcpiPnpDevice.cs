/*
 * Component inventory entry for an ACPI plug and play device.
 */
using System.Runtime.Serialization;

namespace Torritix.Obviria.Update
{
    /// <summary>
    /// This is the ACPI PnP device class that is returned from inventory collection.
    /// </summary>
    [DataContract(Name = "InventoryAcpiPnpDevice")]
    public class InventoryAcpiPnpDevice : InventoryComponentDevice
    {
        public InventoryAcpiPnpDevice() : base() { }
    }
}
