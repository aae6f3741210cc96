/*
 * Result type that carries one list of applicable updates, PdkUpdates, under a data contract; only
 * the constructor or a derived type can set the list.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Torritix.Obviria.Update
{
    [Serializable]
    [DataContract(Name = "ApplicableUpdatesData")]
    public class ApplicableUpdatesData : OperationResult
    {
        [DataMember(Name = "PdkUpdates")]
        public List<TorritixUpdatePackageInfo> PdkUpdates { get; protected set; }

        public ApplicableUpdatesData()
        { }
        
        public ApplicableUpdatesData(List<TorritixUpdatePackageInfo> pdkUpdates)
            : base()
        {
            PdkUpdates = pdkUpdates;
        }
    }
}
