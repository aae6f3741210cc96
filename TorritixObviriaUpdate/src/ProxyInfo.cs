/*
 * Proxy settings sent between service and clients: the proxy address, an optional ProxyCredential,
 * and whether traffic may fall back to a direct connection, which is false unless set.
 */
using System;
using System.Runtime.Serialization;

namespace Torritix.Obviria.Update
{
    [DataContract(Name = "ProxyInfo")]
    [Serializable]
    public class ProxyInfo
    {
        [DataMemberAttribute(Name = "Credential")]
        public ProxyCredential Credential { get; set; }

        [DataMemberAttribute(Name = "Address")]
        public Uri Address { get; set; }

        [DataMemberAttribute(Name = "ProxyFallbackToDirectConnection")]
        public bool ProxyFallbackToDirectConnection { get; set; }

    }
}
