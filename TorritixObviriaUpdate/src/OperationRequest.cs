/*
 * Base input for a service operation, naming the calling application and the invocation. The
 * KnownType attribute lets an UpdatesApplyRequest be sent wherever OperationRequest is declared.
 */
using System;
using System.Runtime.Serialization;

namespace Torritix.Obviria.Update
{
    /// <summary>
    /// Meant to be provided as input to an operation
    /// </summary>
    [Serializable]
    [DataContract(Name = "OperationRequest")]
    [KnownType(typeof(UpdatesApplyRequest))]
    public class OperationRequest
    {
        [DataMemberAttribute(Name = "ApplicationInfo")]
        public ApplicationInfo ApplicationInfo { get; protected set; }
        
        [DataMemberAttribute(Name = "InvocationName")]
        public string InvocationName { get; protected set; }
        /// <summary>
        /// Derived from ApplicationInfo and not serialized. When ApplicationInfo is absent this
        /// gives an empty string instead of throwing, and ApplicationVersion below does the same.
        /// </summary>
        public string ApplicationName
        {
            get
            {
                if (this.ApplicationInfo != null)
                {
                    return ApplicationInfo.Name;
                }
                else
                {
                    return string.Empty;
                }
            }
        }
        public string ApplicationVersion
        {
            get
            {
                if (this.ApplicationInfo != null)
                {
                    return ApplicationInfo.Version;
                }
                else
                {
                    return string.Empty;
                }
            }
        }
        /// <summary>
        /// This constructor is protected, so outside code must supply application info and an
        /// invocation name, while derived types can still build an empty instance.
        /// </summary>
        protected OperationRequest() { }

        public OperationRequest(ApplicationInfo applicationInfo, string invocationName)
        {
            ApplicationInfo = applicationInfo;
            InvocationName = invocationName;
        }
    }
}
