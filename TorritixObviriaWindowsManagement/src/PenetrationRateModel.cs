/*
 * Data-contract record of three strings, two with protected setters and one that any caller can
 * set.
 */
using System;
using System.Runtime.Serialization;

namespace Torritix.Obviria.WindowsManagement
{
    [DataContract(Name = "PenetrationRateModel")]
    [Serializable]
    
    public class PenetrationRateModel
    {
        [DataMember(Name = "ManagementClassName")]
        public string ManagementClassName { get; protected set; }
        
        [DataMember(Name = "OriginatingNamespace")]
        public string OriginatingNamespace { get; protected set; }
        
        /// <summary>
        /// Kept as a string, so no numeric format or range is checked here.
        /// </summary>
        [DataMember(Name = "UpToDateRate")]
        public string UpToDateRate { get; set; }
    }
}
