using System;
using System.Collections.Generic;
using System.Linq;
using Torritix.Obviria.WindowsManagement;
using Torritix.Obviria.Logger;

namespace Torritix.App.Core.Utilities
{
    /// <summary>
    /// Checks the encryption state of the volumes marked as boot volumes. Each check first joins
    /// the encryptable volumes to the boot volumes by DeviceID, so a boot volume that is not
    /// encryptable is never counted.
    /// </summary>
    public class BitLocker
    {
        /// <summary>
        /// BitLocker Conversion Status
        /// </summary>
        private enum BitLockerConversionStatus : uint
        {
            /// <summary>
            /// The numeric values are compared directly against the ConversionStatus and
            /// ProtectionStatus values reported for a volume, so they must not be renumbered.
            /// </summary>
            FullyDecrypted = 0,
            FullyEncrypted = 1,
            EncryptionInProgress = 2,
            DecryptionInProgress = 3,
            EncryptionPaused = 4,
            DecryptionPaused = 5
        }

        /// <summary>
        /// Unknown is counted as enabled by both protection checks below, so a volume in an unclear
        /// state is treated the same as one that is on.
        /// </summary>
        private enum BitLockerStatus : uint
        {
            Off = 0,
            On = 1,
            Unknown = 2,
            Unavailable = 3
        }

        /// <summary>
        /// Determines whether bitlocker operation is in Progress on any of the volume
        /// </summary>
        public static Boolean IsBitLockerOperationInProgress()
        {
            // Only boot volumes are considered here, not every encryptable volume.
            return IsBitLockerOperationInProgressOnAnyOSVolume();
        }

        /// <summary>
        /// Determines whether bitlocker operation is in Progress on any of the volume
        /// </summary>
        private static Boolean IsBitLockerOperationInProgressOnAnyVolume()
        {
            return IsBitLockerOperationInProgressOnAnyVolumeInList(ServiceAccessor.WindowsManagement.GetEncryptableVolumes());
        }

        /// <summary>
        /// Determines whether bitlocker operation is in Progress on OS Volume
        /// </summary>
        private static Boolean IsBitLockerOperationInProgressOnAnyOSVolume()
        {
            // Filter with the Boot Volume
            var bootVolumes = ServiceAccessor.WindowsManagement.GetVolumes().Where(volume => (volume.BootVolume.Equals(true)));
            
            // Obtain the volume is encryptable
            var encryptableOSVolumes = from encryptablevolume in ServiceAccessor.WindowsManagement.GetEncryptableVolumes()
                          join osVolume in bootVolumes on encryptablevolume.DeviceID equals osVolume.DeviceID
                               select encryptablevolume;         

            // The join is lazy, so both volume queries run only when this call enumerates the
            // list. An exception from either query is not caught here and reaches the caller.
            return IsBitLockerOperationInProgressOnAnyVolumeInList(encryptableOSVolumes);
        }

        /// <summary>
        /// Returns true as soon as one volume is encrypting or decrypting. A paused conversion does
        /// not count, and volumes with no conversion status are skipped. An empty list gives false.
        /// </summary>
        private static Boolean IsBitLockerOperationInProgressOnAnyVolumeInList(IEnumerable<Win32_EncryptableVolumeModel> encryptableVolumes)
        {
            Boolean isOperationInProgress = false;

            // Check for conversion status only if it is not null
            foreach (Win32_EncryptableVolumeModel edrv in encryptableVolumes)
            {
                if (!edrv.IsConversionStatusNull)
                {
                    var status = (BitLockerConversionStatus)edrv.ConversionStatus;
                    if (status == BitLockerConversionStatus.EncryptionInProgress || status == BitLockerConversionStatus.DecryptionInProgress)
                    {
                        isOperationInProgress = true;
                        break;
                    }
                }
            }
            return isOperationInProgress;
        }

        /// <summary>
        /// Determines whether bitlocker is enabled on any of the volume
        /// </summary>
        public static Boolean IsBitLockerEnabled()
        {
           // On an exception this logs the error and returns false, so a failed query reads the
           // same as encryption being off.
           return IsBitLockerEnabledOnAnyOSVolume();
        }

        /// <summary>
        /// Determines whether bitlocker is enabled on all of the OS volumes
        /// </summary>
        public static Boolean IsBitLockerResumed()
        {
            // Despite the name, this checks that every boot volume reports On or Unknown.
            return IsBitLockerEnabledOnAllOSVolume();
        }

        /// <summary>
        /// Determines whether bitlocker is enabled on any of the volume
        /// </summary>
        private static Boolean IsBitLockerEnabledOnAnyVolume()
        {
            return IsBitLockerEnabledOnAnyVolumeInList(ServiceAccessor.WindowsManagement.GetEncryptableVolumes());
        }

        /// <summary>
        /// Determines whether bitlocker is enabled on any of the volume
        /// </summary>
        private static Boolean IsBitLockerEnabledOnAnyOSVolume()
        {
            // This stays false when the query throws, and that false value is what gets returned.
            Boolean isBitLockerEnabled = false;
            try
            {
            // Filter with the Boot Volume
            var bootVolumes = ServiceAccessor.WindowsManagement.GetVolumes().Where(volume => (volume.BootVolume.Equals(true)));

            // Obtain the volume is encryptable
                var encryptableOSVolumes = from encryptablevolume in ServiceAccessor.WindowsManagement.GetEncryptableVolumes()
                                           join osVolume in bootVolumes on encryptablevolume.DeviceID equals osVolume.DeviceID
                                           select encryptablevolume;

                // Evaluating the lazy join happens inside this call, which is why it sits inside
                // the try.
                isBitLockerEnabled = IsBitLockerEnabledOnAnyVolumeInList(encryptableOSVolumes);
            }
            catch (Exception ex)
            {
                _logger.Info(string.Format("Exception occured while getting BitLocker Status : {0}", ex));
                return isBitLockerEnabled;
            }             
            return isBitLockerEnabled;
        }
        
        /// <summary>
        /// Determines whether bitlocker is enabled on OS Volume
        /// </summary>
        private static Boolean IsBitLockerEnabledOnAllOSVolume()
        {
            bool isBitLockerEnabled = false;
            try
            {
            // Filter with the Boot Volume
            var bootVolumes = ServiceAccessor.WindowsManagement.GetVolumes().Where(volume => (volume.BootVolume.Equals(true)));

            // Obtain the volume is encryptable
                var encryptableAllOSVolumes = from encryptablevolume in ServiceAccessor.WindowsManagement.GetEncryptableVolumes()
                                              join osVolume in bootVolumes on encryptablevolume.DeviceID equals osVolume.DeviceID
                                              select encryptablevolume;

                // As above, the lazy join is evaluated here, inside the try.
                isBitLockerEnabled = IsBitLockerEnabledOnAllVolumeInList(encryptableAllOSVolumes);
            }
            catch (Exception ex)
            {
                _logger.Info(string.Format("Exception occured while getting BitLocker Status : {0}", ex));
                return isBitLockerEnabled;
            }  
            return isBitLockerEnabled;
        }

        /// <summary>
        /// Returns true on the first volume that is On or Unknown. Volumes with no protection
        /// status are skipped, and an empty list gives false.
        /// </summary>
        private static Boolean IsBitLockerEnabledOnAnyVolumeInList(IEnumerable<Win32_EncryptableVolumeModel> encryptableVolumes)
        {
            bool isBitLockerEnabled = false;

            // Check for Protection Status only if it is not null
            foreach (Win32_EncryptableVolumeModel edrv in encryptableVolumes)
            {
                if (!edrv.IsProtectionStatusNull)
                {
                    var status = (BitLockerStatus)edrv.ProtectionStatus;
                    if (status == BitLockerStatus.On || status == BitLockerStatus.Unknown)
                    {
                        isBitLockerEnabled = true;
                        break;
                    }
                }
            }
            return isBitLockerEnabled;
        }

        /// <summary>
        /// The result is decided by the last volume that has a status, unless some volume is Off or
        /// Unavailable, which stops the loop with false. An empty list, or one where every status
        /// is missing, gives false. Example: On, then no status, then Unknown gives true; On, then
        /// Off gives false.
        /// </summary>
        private static Boolean IsBitLockerEnabledOnAllVolumeInList(IEnumerable<Win32_EncryptableVolumeModel> encryptableVolumes)
        {
            bool isBitLockerEnabled = false;

            // Check for Protection Status only if it is not null
            foreach (Win32_EncryptableVolumeModel edrv in encryptableVolumes)
            {
                if (!edrv.IsProtectionStatusNull)
                {
                    var status = (BitLockerStatus)edrv.ProtectionStatus;
                    if (status == BitLockerStatus.On || status == BitLockerStatus.Unknown)
                    {
                        isBitLockerEnabled = true;
                    }
                    else
                     {
                        isBitLockerEnabled = false;
                        break;
                     }
                }
            }
            return isBitLockerEnabled;
        }

        // static member variables
        private static readonly Torritix.Obviria.Logger.ILog _logger = LogManager.GetLogger(typeof(BitLocker));          
    }
}
