/*
 * Wraps a collected Inventory in an OperationResult so the service can return it.
 */
using System;
using System.Runtime.Serialization;

namespace Torritix.Obviria.Update
{
    /// <summary>
    /// This is the wrapper class for inventory data returned by the service.
    /// </summary>
    [Serializable]
    [DataContract(Name = "InventoryData")]
    public class InventoryData : OperationResult
    {
        [DataMemberAttribute(Name = "Inventory")]
        public Inventory Inventory { get; protected set; }

        public InventoryData() : base() { }

        /// <summary>
        /// This constructor also calls OperationResult's parameterless constructor, implicitly.
        /// </summary>
        public InventoryData(Inventory inventory)
        {
            this.Inventory = inventory;
        }
    }
} 
