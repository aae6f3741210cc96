/*
 * Stand-in for the Win32_Volume contract of the Torritix client management service: the volumes of
 * the machine file.
 */
namespace Torritix.Obviria.ServiceStandIn
{
    using System.Linq;
    using Torritix.Obviria.WindowsManagement;

    /// <summary>
    /// IWin32_Volume on the machine file.
    /// </summary>
    internal sealed class StandInVolume : IWin32_Volume
    {
        #region Fields

        private readonly StandInService _Service;

        #endregion

        #region Constructors

        /// <summary>
        /// Creates the contract of the given service.
        /// </summary>
        public StandInVolume(StandInService service)
        {
            _Service = service;
        }

        #endregion

        #region IWin32_Volume

        /// <summary>
        /// The volumes.
        /// </summary>
        public Win32_VolumeModel[] Get()
        {
            return _Service.Machine.Volumes.Select(volume => (Win32_VolumeModel)new FileModel(volume)).ToArray();
        }

        /// <summary>
        /// The volumes (all properties are filled).
        /// </summary>
        public Win32_VolumeModel[] Get(string[] selectedProperties)
        {
            return Get();
        }

        #endregion

        #region Model

        private sealed class FileModel : Win32_VolumeModel
        {
            public FileModel(MachineVolume volume)
            {
                DeviceID = volume.DeviceId;
                DriveLetter = volume.DriveLetter;
                Name = volume.DriveLetter;
                BootVolume = volume.BootVolume;
                IsBootVolumeNull = false;
            }
        }

        #endregion
    }
}
