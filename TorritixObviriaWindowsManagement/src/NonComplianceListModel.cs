/*
 * Data-contract record of three strings; each Name argument fixes the wire name, so renaming a
 * property leaves the serialized output unchanged.
 */
using System;
using System.Runtime.Serialization;

namespace Torritix.Obviria.WindowsManagement
{
    [DataContract(Name = "NonComplianceListModel")]
    [Serializable]
    
    public class NonComplianceListModel
    {
        [DataMember(Name = "ManagementClassName")]
        public string ManagementClassName { get; protected set; }
        
        /// <summary>
        /// Unlike the other two members, this one can be assigned from outside the class.
        /// </summary>
        [DataMember(Name = "NCUpdateList")]
        public string NCUpdateList { get; set; }
        
        [DataMember(Name = "OriginatingNamespace")]
        public string OriginatingNamespace { get; protected set; }
    }
}
