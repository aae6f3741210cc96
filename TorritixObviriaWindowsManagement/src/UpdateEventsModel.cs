/*
 * Data-contract record with mixed setters: any caller can change the three Int32 values and the
 * release string, while the boolean flags and the two name strings are settable only from within
 * the class hierarchy or by the serializer.
 */
using System;
using System.Runtime.Serialization;

namespace Torritix.Obviria.WindowsManagement
{
    [DataContract(Name = "UpdateEventsModel")]
    [Serializable]
    
    public class UpdateEventsModel
    {
        [DataMember(Name = "ComponentType")]
        public Int32 ComponentType { get; set; }
        
        [DataMember(Name = "EventType")]
        public Int32 EventType { get; set; }
        
        /// <summary>
        /// Int32 stays 0 when missing from a payload, so a real return code of 0 and an absent one
        /// look alike here.
        /// </summary>
        [DataMember(Name = "ExecutionReturnCode")]
        public Int32 ExecutionReturnCode { get; set; }

        /// <summary>
        /// Protected setter, so outside callers that change ExecutionReturnCode cannot update this
        /// flag to match.
        /// </summary>
        [DataMember(Name = "IsExecutionReturnCodeNull")]
        public bool IsExecutionReturnCodeNull { get; protected set; }

        [DataMember(Name = "IsEventTypeNull")]
        public bool IsEventTypeNull { get; protected set; }

        [DataMember(Name = "IsComponentTypeNull")]
        public bool IsComponentTypeNull { get; protected set; }

        [DataMember(Name = "ManagementClassName")]
        public string ManagementClassName { get; protected set; }
        
        [DataMember(Name = "OriginatingNamespace")]
        public string OriginatingNamespace { get; protected set; }
        
        [DataMember(Name = "SWBReleaseID")]
        public string SWBReleaseID { get; set; }


    }
}
