/*
 * Request for a driver restore that adds a reboot consent flag and an optional parameter
 * dictionary to the application info and invocation name held by the base request.
 */
namespace Torritix.Obviria.Update
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    /// <summary>
    /// A *data only* struct for passing DriverRestoreRequest arguments.
    /// </summary>
    [Serializable]
    [DataContract(Name = "DriverRestoreRequest")]
    public class DriverRestoreRequest : OperationRequest
    {
        #region constructors

        /// <summary>
        /// Default Constructor.
        /// </summary>
        public DriverRestoreRequest()
            : base()
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public DriverRestoreRequest(ApplicationInfo applicationInfo, String invocationName,
            bool rebootConsent, Dictionary<String, Object> extendedParameters) : base(applicationInfo, invocationName)
        {
            this.RebootConsent = rebootConsent;            
            // The dictionary is stored as passed, including null, with no validation. The key and
            // type checks live in ExtendedParameters.
            this._ExtendedParameters = extendedParameters;
        }

        #endregion constructors

        #region properties

        /// <summary>
        /// Is a reboot consented by caller.
        /// </summary>
        [DataMember(Name = "RebootConsent")]
        public bool RebootConsent { get; protected set; }

        /// <summary>
        /// Private but marked DataMember, so it still crosses the WCF boundary. Its object values
        /// serialize only if the serializer knows their runtime types.
        /// </summary>
        [DataMember(Name = "ExtendedParameters")]
        private Dictionary<String, Object> _ExtendedParameters;

        #endregion properties
    }
}
