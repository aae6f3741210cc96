/*
 * Carries one device's driver install outcome over WCF as a device name and three independent
 * flags.
 */
namespace Torritix.Obviria.Update
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// A *data only* struct for passing driver install result
    /// </summary>
    [Serializable]
    [DataContract(Name = "DriverInstallResult")]
    public class DriverInstallResult
    {
        #region constructors

        /// <summary>
        /// Default Constructor.
        /// </summary>
        public DriverInstallResult()
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public DriverInstallResult(String deviceName, bool isCompleted, bool isInstalled, bool isRebootRequired)
        {
            // No consistency check is made, so any mix of flags is possible, for example
            // IsCompleted true with IsInstalled false. The setters are protected, so outside
            // subclasses and deserialization these values stay as constructed.
            this.DeviceName = deviceName;
            this.IsCompleted = isCompleted;
            this.IsInstalled = isInstalled;
            // This per-device flag is kept apart from the operation-wide reboot flag of
            // DriverRestoreApplyResult, and this class does not combine them.
            this.IsRebootRequired = isRebootRequired;
        }

        #endregion constructors

        #region properties

        /// <summary>
        /// Device Name.
        /// </summary>
        [DataMember(Name = "DeviceName")]
        public string DeviceName { get; protected set; }
        
        /// <summary>
        /// Is Download and install completed.
        /// </summary>
        [DataMember(Name = "IsCompleted")]
        public bool IsCompleted { get; protected set; }

        /// <summary>
        /// Is the driver installed.
        /// </summary>
        [DataMember(Name = "IsInstalled")]
        public bool IsInstalled { get; protected set; }

        /// <summary>
        /// Does driver installation require a system reboot.
        /// </summary>
        [DataMember(Name = "IsRebootRequired")]
        public bool IsRebootRequired { get; protected set; }

        #endregion properties
    }
}
