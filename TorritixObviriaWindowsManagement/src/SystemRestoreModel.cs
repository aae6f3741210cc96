/*
 * Data-contract record in which every setter is protected, so outside code can only read it and
 * values come from a subclass or from deserialization.
 */
using System;
using System.Runtime.Serialization;

namespace Torritix.Obviria.WindowsManagement
{
    [DataContract(Name = "SystemRestoreModel")]
    [Serializable]
    
    public class SystemRestoreModel
    {
        /// <summary>
        /// A string, so no date format is enforced here.
        /// </summary>
        [DataMember(Name = "CreationTime")]
        public string CreationTime { get; protected set; }
        
        [DataMember(Name = "Description")]
        public string Description { get; protected set; }
        
        /// <summary>
        /// UInt32 cannot be null; if this member is missing from a payload it stays 0, so 0 alone
        /// does not show whether a value was sent.
        /// </summary>
        [DataMember(Name = "EventType")]
        public UInt32 EventType { get; protected set; }

        /// <summary>
        /// Set independently of EventType; nothing in this type keeps the two consistent.
        /// </summary>
        [DataMember(Name = "IsEventTypeNull")]
        public bool IsEventTypeNull { get; protected set; }

        [DataMember(Name = "IsRestorePointTypeNull")]
        public bool IsRestorePointTypeNull { get; protected set; }

        [DataMember(Name = "IsSequenceNumberNull")]
        public bool IsSequenceNumberNull { get; protected set; }

        [DataMember(Name = "ManagementClassName")]
        public string ManagementClassName { get; protected set; }
        
        [DataMember(Name = "OriginatingNamespace")]
        public string OriginatingNamespace { get; protected set; }
        
        [DataMember(Name = "RestorePointType")]
        public UInt32 RestorePointType { get; protected set; }
        
        [DataMember(Name = "SequenceNumber")]
        public UInt32 SequenceNumber { get; protected set; }


    }
}
