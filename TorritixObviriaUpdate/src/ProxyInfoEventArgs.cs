/*
 * Event data describing a proxy change, with flat credential fields and an action.
 */
using System;
using System.Runtime.Serialization;

namespace Torritix.Obviria.Update
{
    [DataContract(Name = "ProxyInfoEventArgs")]
    [Serializable]
     public class ProxyInfoEventArgs:EventArgs
    {
        /// <summary>
        /// Domain starts as an empty string and Action as Reset when an instance is built in code.
        /// The data contract serializer skips these initializers, so a deserialized instance that
        /// lacks either member holds null or the enum's default instead.
        /// </summary>
        [DataMemberAttribute(Name = "Domain")]
         public string Domain { get; set; } = String.Empty;
        [DataMemberAttribute(Name = "UserName")]
         public string UserName { get; set; }
        [DataMemberAttribute(Name = "Credential")]
         public string Credential { get; set; }
        [DataMemberAttribute(Name = "Address")]
        public Uri  Address{ get; set; }
        [DataMemberAttribute(Name = "Action")]
        public ProxyAction Action { get; set; } = ProxyAction.Reset;
    }
}
