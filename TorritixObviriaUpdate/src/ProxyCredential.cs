/*
 * Domain, user name and credential for a proxy, all freely settable.
 */
using System;
using System.Runtime.Serialization;

namespace Torritix.Obviria.Update
{
    /// <summary>
    /// Defines a proxy credential on the distributing end.
    /// </summary>
    [DataContract(Name = "ProxyCredential")]
    [Serializable]
    public class ProxyCredential
    {
        [DataMemberAttribute(Name = "Domain")]
        public string Domain { get; set; }
        [DataMemberAttribute(Name = "UserName")]
        public string UserName { get; set; }
        /// <summary>
        /// Peers match this member by the wire name Password, not by the property name.
        /// </summary>
        [DataMemberAttribute(Name = "Password")]
        public string EncryptedCredential { get; set; }

        public ProxyCredential() { }
    }
}
