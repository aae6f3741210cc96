/*
 * Event data announcing a self update, naming the component, the application version and the
 * release. The values are fixed once the instance is constructed, because the setters are private.
 */
using System;
using System.Runtime.Serialization;

namespace Torritix.Obviria.Update
{
    // Contains information about the notifications for SelfUpdate    
    [Serializable]
    [DataContract(Name = "SelfUpdateNotificationInfo")]
    public class SelfUpdateNotificationInfo : EventArgs
    {

        /// <summary>
        /// The wire name is spelled the same as the property, CompomentID, and peers must match it
        /// exactly.
        /// </summary>
        [DataMemberAttribute(Name = "CompomentID")]
        public string CompomentID { get; private set; }
       
        [DataMemberAttribute(Name = "AppVersion")]
        public string AppVersion { get; private set; }

        [DataMemberAttribute(Name = "ReleaseID")]
        public string ReleaseID { get; private set; }
       

       public SelfUpdateNotificationInfo() { }

       public SelfUpdateNotificationInfo(string componentID, string appVersion, string releaseID)
       {
           CompomentID = componentID;
           AppVersion = appVersion;
           ReleaseID = releaseID;
       }

    }
}
