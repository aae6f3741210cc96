/*
 * Static calls to the WindowsManagement.Principal service that read the last boot time, request a
 * reboot and list volumes and encryptable volumes. The read and list methods go through
 * ServiceHandler.ExecuteCommand, which retries endpoint-not-found failures with a fresh contract.
 * DoSystemRestart calls its contract once with no retry. A failed restart is logged and returned
 * as false, and a failed listing is logged at debug level and returned as an empty list.
 */
using System;
using System.Collections.Generic;

using Torritix.Obviria.Logger;
using Torritix.Obviria.ServiceShell.Core;
using Torritix.Obviria.WindowsManagement;

namespace Torritix.App.Core.ServiceAccessor
{
    public class WindowsManagement
    {
        private static readonly ILog _logger = LogManager.GetLogger(typeof(WindowsManagement));

        public static DateTime LastRebootTime()
        {
            // If the command fails, its exception reaches the caller.
            var lastReboot = new DateTime();
            // ExecuteCommand disposes the handler's contract in its finally block, so each handler
            // serves one command and a new one is built on every call.
            var client = new ServiceHandler<IWin32_OperatingSystem>(ServiceFactoryPool.Get("WindowsManagement.Principal"));
            client.ExecuteCommand((T) =>
            {
                var result = T.Get();
                // ExecuteCommand runs the action synchronously, so this captured variable is set
                // before the method returns.
                lastReboot = result.LastBootUpTime;
            });

            return lastReboot;
        }
        public static bool DoSystemRestart()
        {
            // The contract lives only for this one Reboot call and is disposed by the using block.
            using (ServiceFactoryPool.Get("WindowsManagement.Principal").Create(out IWin32_OperatingSystem client))
            {
                try
                {
                    client.Reboot();
                    return true;
                }
                catch (Exception ex)
                {
                    // An exception from Reboot is logged and turned into false rather than passed
                    // on to the caller.
                    _logger.Error("Error Occurred.", ex);
                    return false;
                }
            }
        }
        public static List<Win32_EncryptableVolumeModel> GetEncryptableVolumes()
        {
            var volumesList = new List<Win32_EncryptableVolumeModel>();
            try
            {
                var client = new ServiceHandler<IWin32_EncryptableVolume>(ServiceFactoryPool.Get("WindowsManagement.Principal"));
                client.ExecuteCommand((T) =>
                {
                    var result = T.Get();

                    // A null or empty result leaves the list empty, so the method returns an empty
                    // list, the same as on failure.
                    if (result == null || result.Length == 0) return;
                    foreach (var volumeModel in result)
                    {
                        volumesList.Add(volumeModel);
                    }
                });
            }
            catch (Exception ex)
            {
                // Once ExecuteCommand has used up its retries, or on any other exception, the
                // error is logged here and an empty list is returned.
                _logger.Debug("Exception while trying to get list of encryptable volumes", ex);
            }

            return volumesList;
        }
        public static List<Win32_VolumeModel> GetVolumes()
        {
            var volumesList = new List<Win32_VolumeModel>();
            try
            {
                var client = new ServiceHandler<IWin32_Volume>(ServiceFactoryPool.Get("WindowsManagement.Principal"));
                // Works the same way as GetEncryptableVolumes, but queries the IWin32_Volume
                // contract.
                client.ExecuteCommand((T) =>
                {
                    var result = T.Get();

                    if (result == null || result.Length == 0) return;
                    foreach (var volumeModel in result)
                    {
                        volumesList.Add(volumeModel);
                    }
                });
            }
            catch (Exception ex)
            {
                _logger.Debug("Exception while trying to get list of volumes", ex);
            }

            return volumesList;
        }


    }
}
