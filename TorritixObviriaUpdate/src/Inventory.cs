/*
 * The inventory of a system, as InventoryData carries it.
 */
using System;
using System.Runtime.Serialization;

namespace Torritix.Obviria.Update
{
    /// <summary>
    /// This is the inventory collected from the system.
    /// </summary>
    [Serializable]
    [DataContract(Name = "Inventory")]
    public class Inventory
    {
        public Inventory() { }
    }
}
