/*
 * Result of a scan for applicable ISV updates, holding the list of inventoried IsvDevice entries
 * on top of OperationResult.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Torritix.Obviria.Update
{
    /// <summary>
    /// Contains the result of an Scan<ISVUpdateInfo> operation. An instance of
    /// this class is returned by a FindApplicableISVUpdates operation.
    /// </summary>
    [Serializable]
    [DataContract(Name = "ApplicableIsvUpdatesData")]
    public class ApplicableIsvUpdatesData : OperationResult
    {
        /// <summary>
        /// System devices with indicators of presence, applicable updates and 
        /// the update best suited for the device.
        /// </summary>
        [DataMemberAttribute(Name = "InventoriedDevices")]
        public List<IsvDevice> InventoriedDevices { get; protected set; }

        public ApplicableIsvUpdatesData() : base() { }
            
        /// <summary>
        /// The list is stored by reference and not copied, so later changes by the caller show
        /// through.
        /// </summary>
        public ApplicableIsvUpdatesData(List<IsvDevice> reportDevices)
        {
            InventoriedDevices = reportDevices;
        }
    }
}
