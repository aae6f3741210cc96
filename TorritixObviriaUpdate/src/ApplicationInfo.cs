/*
 * Describes one application by name and version, with an optional telemetry consent and
 * notification Uri, serialized as a data contract. Two instances are equal when Name and Version
 * match, whatever their consent or Uri. The hash code is built from those same two fields, so
 * equal instances hash alike. Consent is the only value that can change after construction.
 */
using System;
using System.Runtime.Serialization;
using Torritix.Obviria.FrameworkCore;

namespace Torritix.Obviria.Update
{
    [Serializable]
    [DataContract(Name = "ApplicationInfo")]
    public class ApplicationInfo
    {
        [DataMember(Name = "Name")]
        public String Name { get; protected set; }

        [DataMember(Name = "Version")]
        public String Version { get; protected set; }

        [DataMember(Name = "TelemetryConsent")]
        public bool? TelemetryConsent { get; protected set;  }

        [DataMember(Name = "NotificationUri")]
        public Uri NotificationUri { get; protected set; }

        public ApplicationInfo(String name, String version, bool? telemetryConsent = null, Uri notificationUri = null)
        {
            this.Name = name;
            this.Version = version;
            this.TelemetryConsent = telemetryConsent;
            this.NotificationUri = notificationUri;
        }

        public override int GetHashCode()
        {
            return ObjectEx.CombineHashCode(Name, Version);
        }


        public override bool Equals(object obj)
        {
            // Because obj is typed object, this is a reference comparison rather than a call to
            // the overloaded operator below, so Equals does not recurse.
            if (this == obj)
            {
                return true;
            }
            ApplicationInfo other = obj as ApplicationInfo;
            return (other != null) && (other.Name == Name) && (other.Version == Version);
        }

        public static bool operator ==(ApplicationInfo left, ApplicationInfo right)
        {
            // object.Equals gives true for two nulls and false for one null, and otherwise calls
            // the Equals override above.
            return object.Equals(left,right);
        }

        public static bool operator !=(ApplicationInfo left, ApplicationInfo right)
        {
            return !object.Equals(left, right);
        }

        public void UpdateTelemetryConsent(bool consent)
        {
            this.TelemetryConsent = consent;
        }

        /// <summary>
        /// overloaded method 
        /// </summary>
        public void UpdateTelemetryConsent(string RALTARIOAppName, bool UserConsentInRegistry)
        {
            // Name must be non-null here, and the match is case-sensitive. Consent changes only on
            // a match and a difference, so a null consent with a false argument becomes false.
            if (this.Name.Equals(RALTARIOAppName))
            {
                if (this.TelemetryConsent != UserConsentInRegistry)
                {
                    this.UpdateTelemetryConsent(UserConsentInRegistry);
                }
            }
        }
    }
}
