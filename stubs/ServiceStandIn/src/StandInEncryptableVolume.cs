/*
 * Stand-in for the Win32_EncryptableVolume contract of the Torritix client management service: the
 * BitLocker status of the volumes of the machine file.
 */
namespace Torritix.Obviria.ServiceStandIn
{
    using System.Linq;
    using Torritix.Obviria.WindowsManagement;

    /// <summary>
    /// IWin32_EncryptableVolume on the machine file.
    /// </summary>
    internal sealed class StandInEncryptableVolume : IWin32_EncryptableVolume
    {
        #region Fields

        private readonly StandInService _Service;

        #endregion

        #region Constructors

        /// <summary>
        /// Creates the contract of the given service.
        /// </summary>
        public StandInEncryptableVolume(StandInService service)
        {
            _Service = service;
        }

        #endregion

        #region IWin32_EncryptableVolume

        /// <summary>
        /// The encryptable volumes.
        /// </summary>
        public Win32_EncryptableVolumeModel[] Get()
        {
            return _Service.Machine.Volumes.Select(volume => (Win32_EncryptableVolumeModel)new FileModel(volume)).ToArray();
        }

        /// <summary>
        /// The encryptable volumes (all properties are filled).
        /// </summary>
        public Win32_EncryptableVolumeModel[] Get(string[] selectedProperties)
        {
            return Get();
        }

        #endregion

        #region Model

        private sealed class FileModel : Win32_EncryptableVolumeModel
        {
            public FileModel(MachineVolume volume)
            {
                DeviceID = volume.DeviceId;
                DriveLetter = volume.DriveLetter;
                ConversionStatus = volume.ConversionStatus;
                IsConversionStatusNull = false;
                ProtectionStatus = volume.ProtectionStatus;
                IsProtectionStatusNull = false;
                VolumeType = volume.BootVolume ? VolumeTypeValues.OSVolume : VolumeTypeValues.FixedDataVolume;
                IsVolumeTypeNull = false;
            }
        }

        #endregion
    }
}
