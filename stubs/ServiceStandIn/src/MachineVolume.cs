/*
 * Stand-in for a volume of the inventoried machine (see MachineFile): what WMI's Win32_Volume and
 * Win32_EncryptableVolume report about it.
 */
namespace Torritix.Obviria.ServiceStandIn
{
    /// <summary>
    /// One volume of the machine file.
    /// </summary>
    internal sealed class MachineVolume
    {
        #region Constructors

        /// <summary>
        /// Creates a volume.
        /// </summary>
        public MachineVolume(string deviceId, string driveLetter, bool bootVolume, uint conversionStatus, uint protectionStatus)
        {
            DeviceId = deviceId;
            DriveLetter = driveLetter;
            BootVolume = bootVolume;
            ConversionStatus = conversionStatus;
            ProtectionStatus = protectionStatus;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Volume device id (joins Win32_Volume and Win32_EncryptableVolume).
        /// </summary>
        public string DeviceId { get; private set; }

        /// <summary>
        /// Drive letter, e.g. C:.
        /// </summary>
        public string DriveLetter { get; private set; }

        /// <summary>
        /// Whether the system boots from this volume.
        /// </summary>
        public bool BootVolume { get; private set; }

        /// <summary>
        /// BitLocker conversion status (0 fully decrypted, 1 fully encrypted, 2 encrypting, 3 decrypting, ...).
        /// </summary>
        public uint ConversionStatus { get; private set; }

        /// <summary>
        /// BitLocker protection status (0 off, 1 on, 2 unknown).
        /// </summary>
        public uint ProtectionStatus { get; private set; }

        #endregion
    }
}
