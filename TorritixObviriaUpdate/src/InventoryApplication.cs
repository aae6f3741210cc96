/*
 * One application found on an inventoried device.
 */
using System.Runtime.Serialization;

namespace Torritix.Obviria.Update
{
    /// <summary>
    /// This is the application class that is returned from inventory collection.
    /// </summary>
    [DataContract(Name = "InventoryApplication")]
    public class InventoryApplication
    {
        public InventoryApplication() { }
    }
}
