/*
 * Holds two lists of applicable updates, PdkUpdates and IsvUpdates, as a data-contract result that
 * derives from OperationResult, so callers receive both lists along with whatever the base result
 * carries.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Torritix.Obviria.Update
{
    [Serializable]
    [DataContract(Name = "ApplicablePdkAndIsvUpdatesData")]
    public class ApplicablePdkAndIsvUpdatesData : OperationResult
    {
        [DataMember(Name = "PdkUpdates")]
        public List<TorritixUpdatePackageInfo> PdkUpdates { get; set; }

        [DataMember(Name = "IsvUpdates")]
        public List<IsvDevice> IsvUpdates { get; set; }

        public ApplicablePdkAndIsvUpdatesData()
        { }
        
        /// <summary>
        /// Both lists are stored as passed, with no null check.
        /// </summary>
        public ApplicablePdkAndIsvUpdatesData(List<TorritixUpdatePackageInfo> pdkUpdates, List<IsvDevice> isvUpdates)
                : base()
        { 
            PdkUpdates = pdkUpdates;
            IsvUpdates = isvUpdates;
        }
    }
}
