using System.Collections.Generic;
using System.Management;

namespace Torritix.Obviria.FrameworkCore.WMI
{
    /// <summary>
    /// A Win32_EncryptableVolume instance (root\CIMV2\Security\MicrosoftVolumeEncryption), the
    /// BitLocker state of one volume. Its methods return 0 (S_OK) or an FVE_E_* error.
    /// </summary>
    public class EncryptableVolume
    {
        #region Locals
        private const string CreatedWmiNamespace = "root\\CIMV2\\Security\\MicrosoftVolumeEncryption";
        private const string CreatedClassName = "Win32_EncryptableVolume";
        private readonly ManagementObject _PrivateLateBoundObject;
        #endregion

        #region Enums
        /// <summary>
        /// ProtectionStatus of GetProtectionStatus.
        /// </summary>
        public enum ProtectionStatus : uint
        {
            PROTECTION_OFF = 0,
            PROTECTION_ON = 1,
            PROTECTION_UNKNOWN = 2,
        }

        /// <summary>
        /// ConversionStatus of GetConversionStatus. The method documents 0 to 5;
        /// FULLY_ENCRYPTED_WIPE_IN_PROGRESS takes the next value.
        /// </summary>
        public enum ConversionStatus : uint
        {
            ENCRYPTION_IN_PROGRESS = 2,
            FULLY_ENCRYPTED_WIPE_IN_PROGRESS = 6,
        }

        /// <summary>
        /// Return values of the volume's methods.
        /// </summary>
        public enum BitLockerReturnCode : uint
        {
            /// <summary>
            /// S_OK.
            /// </summary>
            Success = 0,

            /// <summary>
            /// FVE_E_LOCKED_VOLUME: the volume is locked.
            /// </summary>
            BitLockerLockedVolume = 0x80310000,

            /// <summary>
            /// FVE_E_SECURE_KEY_REQUIRED: no key protectors exist on the volume.
            /// </summary>
            NoKeysDefinedError = 0x80310007,

            /// <summary>
            /// FVE_E_NOT_ACTIVATED: BitLocker is not enabled on the volume.
            /// </summary>
            BitLockerNotEnabledError = 0x80310008,
        }
        #endregion

        public EncryptableVolume(ManagementObject theObject)
        {
            _PrivateLateBoundObject = theObject;
        }

        /// <summary>
        /// Volume identifier, the same as Win32_Volume's.
        /// </summary>
        public string DeviceID
        {
            get { return (string)_PrivateLateBoundObject["DeviceID"]; }
        }

        /// <summary>
        /// Drive letter such as "C:", null or empty for a volume without one.
        /// </summary>
        public string DriveLetter
        {
            get { return (string)_PrivateLateBoundObject["DriveLetter"]; }
        }

        /// <summary>
        /// Whether the volume is protected (see ProtectionStatus).
        /// </summary>
        public uint GetProtectionStatus(out uint protectionStatus)
        {
            ManagementBaseObject outParams = _PrivateLateBoundObject.InvokeMethod("GetProtectionStatus", null, null);
            protectionStatus = (uint)outParams["ProtectionStatus"];
            return (uint)outParams["ReturnValue"];
        }

        /// <summary>
        /// Encryption and free-space wiping state; precisionFactor is the number of decimal places
        /// of the percentages.
        /// </summary>
        public uint GetConversionStatus(uint precisionFactor, out uint encryptionPercentage, out uint encryptionFlags, out uint wipingStatus, out uint wipingPercentage, out uint conversionStatus)
        {
            ManagementBaseObject inParams = _PrivateLateBoundObject.GetMethodParameters("GetConversionStatus");
            inParams["PrecisionFactor"] = precisionFactor;
            ManagementBaseObject outParams = _PrivateLateBoundObject.InvokeMethod("GetConversionStatus", inParams, null);
            encryptionPercentage = (uint)outParams["EncryptionPercentage"];
            encryptionFlags = (uint)outParams["EncryptionFlags"];
            wipingStatus = (uint)outParams["WipingStatus"];
            wipingPercentage = (uint)outParams["WipingPercentage"];
            conversionStatus = (uint)outParams["ConversionStatus"];
            return (uint)outParams["ReturnValue"];
        }

        /// <summary>
        /// Suspends the key protectors until rebootCount restarts have passed.
        /// </summary>
        public uint DisableKeyProtectors(uint rebootCount)
        {
            ManagementBaseObject inParams = _PrivateLateBoundObject.GetMethodParameters("DisableKeyProtectors");
            inParams["RebootCount"] = rebootCount;
            ManagementBaseObject outParams = _PrivateLateBoundObject.InvokeMethod("DisableKeyProtectors", inParams, null);
            return (uint)outParams["ReturnValue"];
        }

        /// <summary>
        /// Resumes suspended or disabled key protectors.
        /// </summary>
        public uint EnableKeyProtectors()
        {
            ManagementBaseObject outParams = _PrivateLateBoundObject.InvokeMethod("EnableKeyProtectors", null, null);
            return (uint)outParams["ReturnValue"];
        }

        /// <summary>
        /// Every instance of the class on the local machine.
        /// </summary>
        public static IEnumerable<EncryptableVolume> GetInstances()
        {
            using (ManagementClass clsObject = new ManagementClass(CreatedWmiNamespace, CreatedClassName, null))
            {
                foreach (ManagementObject instance in clsObject.GetInstances())
                {
                    yield return new EncryptableVolume(instance);
                }
            }
        }
    }
}
