/*
 * Reads facts about the local machine and changes a few of its settings. It creates a System
 * Restore point while the creation frequency is forced to zero, reports the model and the power
 * adapter state, checks and suspends BitLocker protection on boot volumes, checks the TPM, and
 * reads BIOS password and enumeration attributes through WMI. All members are static and share one
 * ComputerSystem instance loaded on first use, which SetClassForTest can drop so that fixed test
 * strings are used instead. BitLocker suspension runs in a fixed order: the in-progress check,
 * then the enabled check, then the suspension itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Text.RegularExpressions;
using Microsoft.Win32;
using Torritix.Obviria.FrameworkCore.Storage;
using Torritix.Obviria.FrameworkCore.WMI;
using Torritix.Obviria.FrameworkCore;
using logger = Torritix.Obviria.Logger;
using Torritix.Obviria.Interop;
using Registry = Torritix.Obviria.FrameworkCore.Storage.Registry;

namespace Torritix.Obviria.Update
{
    public class LocalSystem
    {
        /// <summary>
        /// The frequency value is overwritten with 0 while a restore point is created, then written
        /// back or deleted; see CreateSystemRestore.
        /// </summary>
        private const String _SystemRestoreFrequencyValuePath = @"HKLM\Software\Microsoft\Windows NT\CurrentVersion\SystemRestore\SystemRestorePointCreationFrequency";
        /// <summary>
        /// Read by IsSystemRestoreEnabled, which treats only a value of exactly 1 as enabled.
        /// </summary>
        private const String _SystemRestoreEnabledValuePath = @"HKLM\SOFTWARE\Microsoft\Windows NT\CurrentVersion\SystemRestore\RPSessionInterval";
        private const String ATTRIBUTE_NAME = "AttributeName";
        private const String CURRENT_VALUE = "CurrentValue";
        private const String CAPSULE_FIRMWARE_UPDATE = "CapsuleFirmwareUpdate";
        private const String PASSWORD_BYPASS = "PasswordBypass";
        private static readonly logger.ILog _Logger = logger.LogManager.GetLogger(typeof(LocalSystem));
        /// <summary>
        /// Loaded once when the class is first used. Single throws unless the WMI query returns
        /// exactly one ComputerSystem, and that surfaces as a type initialization failure.
        /// SetClassForTest replaces it with null.
        /// </summary>
        private static ComputerSystem _System = ComputerSystem.GetInstances().Cast<ComputerSystem>().Single();
        /// <summary>
        /// Consulted only by GetModel when _System is null, that is, after SetClassForTest.
        /// </summary>
        private static bool _isServer = false;
        /// <summary>
        /// Returns true only when both the begin call and the end call succeed. The frequency value
        /// is forced to 0 before them and restored in a finally block. Exceptions from the enabled
        /// check, the frequency save or the restore point calls are logged and turn into false.
        /// </summary>
        public static bool CreateSystemRestore( String restorePointName )
        {
            try
            {
                // Check if an admin turned off System Restore.
                if (!IsSystemRestoreEnabled())
                {
                    _Logger.Info("System Restore is disabled");
                    return false;
                }

                // A non-null read is taken to mean the value exists. This flag later decides
                // whether the old value is written back or the value is deleted.
                bool hasRestoreFrequencyValue = ( Registry.GetValue(_SystemRestoreFrequencyValuePath, null) != null );

                // Get and set the frequency value.
                int oldRestoreFrequency = SaveCurrentRestoreFrequency(hasRestoreFrequencyValue);

                try
                {
                    // Call wmi to create system restore. Set to begin restore session.
                    if (! SystemRestore.CreateRestorePoint(restorePointName, SystemRestore.SystemRestoreEventType.BEGIN_SYSTEM_CHANGE, SystemRestore.SystemRestorePointType.DEVICE_DRIVER_INSTALL) )
                    {
                        // A failed begin call returns without the end call; the finally block
                        // still restores the frequency.
                        return false;
                    }


                    // Call wmi to create system restore. Set to end restore session.
                    if (!SystemRestore.CreateRestorePoint(restorePointName, SystemRestore.SystemRestoreEventType.END_SYSTEM_CHANGE, SystemRestore.SystemRestorePointType.DEVICE_DRIVER_INSTALL))
                    {
                        return false;
                    }
                }
                finally
                {
                    // Set the registry value back to the previous, also when a restore call fails
                    // or throws.
                    RestoreCurrentRestoreFrequency( hasRestoreFrequencyValue, oldRestoreFrequency );
                }

                return true;
            }
            catch (Exception ex)
            {
                _Logger.Error(ex.ToString(), ex);
                return false;
            }
        }

        /// <summary>
        /// Returns the previous frequency, or 0 when the value was absent, and writes 0 in both
        /// cases. Example: a stored 5 returns 5, the registry then holds 0, and
        /// RestoreCurrentRestoreFrequency later writes 5 back.
        /// </summary>
        private static int SaveCurrentRestoreFrequency(bool hasRestoreFrequencyValue)
        {
            int oldRestoreFrequency = 0;
            if (hasRestoreFrequencyValue)
            {
                // The unboxing cast requires the stored value to come back as an int.
                oldRestoreFrequency = (int)Registry.GetValue(_SystemRestoreFrequencyValuePath, 0);
                Registry.SetValue(_SystemRestoreFrequencyValuePath, 0, RegistryValueKind.DWord);
            }
            else
            {
                // Set the frequency to 0 to always create a restore point.
                Registry.SetValue(_SystemRestoreFrequencyValuePath, 0,
                                       RegistryValueKind.DWord);
            }
            return oldRestoreFrequency;
        }

        private static bool IsSystemRestoreEnabled()
        {
            // A missing value becomes 0 through the null-coalescing fallback, so a missing value
            // means disabled. Any value other than 1, for example 2, also counts as disabled.
            return ((int) (Registry.GetValue(_SystemRestoreEnabledValuePath, null) ?? 0) == 1);
        }

        /// <summary>
        /// Must receive the same flag that SaveCurrentRestoreFrequency got, so a value that was
        /// absent is deleted again rather than left at 0.
        /// </summary>
        private static void RestoreCurrentRestoreFrequency(bool hasRestoreFrequencyValue, int oldRestoreFrequency)
        {
            // Set the registry value back to the previous.
            if (hasRestoreFrequencyValue)
            {
                Registry.SetValue(_SystemRestoreFrequencyValuePath, oldRestoreFrequency,
                                       RegistryValueKind.DWord);
            }
            else
            {
                // we didn't have it at all so delete it.
                Registry.DeleteValue(_SystemRestoreFrequencyValuePath);
            }
        }

        /// <summary>
        /// Logs and returns the model string. In test mode this is one of the two fixed strings
        /// from GetModel.
        /// </summary>
        public static string SystemModel()
        {
            string model = GetModel();
            _Logger.Info(String.Format("SystemModelNumber [{0}]", model));
            
            return model;
        }

        public static bool IsServer()
        {
            // Matches the pattern anywhere in the model string, ignoring case. The server test
            // string set by SetClassForTest(true) matches; the plain test string does not.
            return Regex.IsMatch(SystemModel(), "poweredge", RegexOptions.IgnoreCase);
        }

        public static bool IsPowerAdapterConnected()
        {
            bool isPluggedIn = false;
            // Only true means plugged in; the log line groups offline and unknown together.
            isPluggedIn = PlatformAPI.IsSystemPluggedIn();
            _Logger.Info(isPluggedIn ? "Power Adapter Status [Online]" : "Power Adapter Status [Offline or Unknown]");

            return isPluggedIn;
        }

        /// <summary>
        /// Checks every encryptable volume, not only boot volumes, and stops at the first one whose
        /// status is on or unknown, so an unknown status counts as enabled. With no volumes it
        /// returns false.
        /// </summary>
        public static bool IsBitLockerEnabledOnAnyVolume()
        {
            bool isBitlockerEnabled = false;
            uint protectionStatus;
            foreach (EncryptableVolume encryptedvolume in EncryptableVolume.GetInstances().Cast<EncryptableVolume>())
            {
                encryptedvolume.GetProtectionStatus(out protectionStatus);
                if (protectionStatus == (uint)EncryptableVolume.ProtectionStatus.PROTECTION_ON || 
                    protectionStatus == (uint)EncryptableVolume.ProtectionStatus.PROTECTION_UNKNOWN)
                {
                    isBitlockerEnabled = true;
                    break;
                }
            }
            string log = isBitlockerEnabled ? 
                "BitLocker is Enabled on at least one drive" : "BitLocker is Disabled";
            _Logger.Info(log);
            return isBitlockerEnabled;
        }

        /// Checks to see if bit locker is enabled on the OS volume. Sample command to achieve
        /// this manually using PowerShell in an admin prompt:
        /// 
        /// Get-WmiObject -Namespace root/cimv2/Security/MicrosoftVolumeEncryption
        ///      -Class Win32_EncryptableVolume -Filter "DriveLetter = 'C:'"
        ///          ExecuteMethod("GetProtectionStatus", $null)
        ///              .protectionStatus
        ///              
        public static bool IsBitLockerEnabledOnAnyOSVolume( ref bool isBitlockerStatusLogged)
        {
            List<EncryptableVolume> encryptedVolumes = new List<EncryptableVolume>();
            try
            {
                // Only volumes whose BootVolume is true count as OS volumes. The query is deferred
                // and runs when the join below is enumerated.
                var osVolumes = Volume
                    .GetInstances()
                        .Cast<Volume>()
                        .Where(volume => volume.BootVolume.Equals(true));


                // The inner join on DeviceID keeps only encryptable volumes that are also boot
                // volumes; a boot volume with no encryptable entry drops out.
                foreach (var encryptedvolume in EncryptableVolume
                        .GetInstances()
                            .Cast<EncryptableVolume>()
                            .Join(osVolumes, encryptedvolume => encryptedvolume.DeviceID, osVolume => osVolume.DeviceID,
                                  (encryptedvolume, osVolume) => encryptedvolume))
                {
                    uint protectionStatus;
                    encryptedvolume.GetProtectionStatus(out protectionStatus);

                    if (protectionStatus == (uint)EncryptableVolume.ProtectionStatus.PROTECTION_ON ||
                        protectionStatus == (uint)EncryptableVolume.ProtectionStatus.PROTECTION_UNKNOWN)
                    {
                        encryptedVolumes.Add(encryptedvolume);
                    }
                    
                }
                // The caller's flag limits this status log to one write across repeated calls. It
                // is set only after a check that completes, and the result is returned whether or
                // not anything is logged.
                if (!isBitlockerStatusLogged)
                {
                    string log =  encryptedVolumes.Any() ? 
                        string.Format("BitLocker is enabled on at least [{0}] OS volume(s)", encryptedVolumes.Count) : "Bitlocker is not enabled on any OS volume";
                    _Logger.Info(log);
                    isBitlockerStatusLogged = true;
                }
                return encryptedVolumes.Any();
                
            }
            catch (Exception ex)
            {
                _Logger.Error("Error while checking if Bitlocker is enabled on any OS Volumes.");
                _Logger.Error(ex.Message);
                // Rethrown after logging; SuspendBitLockerIfEnabled catches it and returns false.
                throw;
            }
        }

        /// <summary>
        /// Returns true when any boot volume reports, with a success code, a conversion status of
        /// wipe in progress or encryption in progress. Locked volumes and other return codes are
        /// logged but never count as activity, so a volume whose status cannot be read does not
        /// block suspension.
        /// </summary>
        public static bool IsBitLockerOperationInProgress()
        {
            List<EncryptableVolume> encryptedVolumes = new List<EncryptableVolume>();
            uint returnValue;
            try
            {
                var osVolumes = Volume
                    .GetInstances()
                        .Cast<Volume>()
                        .Where(volume => volume.BootVolume.Equals(true));

                uint encryptionPercentage;
                uint encryptionFlags;
                uint wipingStatus;
                uint wipingPercentage;
                uint conversionStatus;
                foreach (var encryptedvolume in EncryptableVolume
                        .GetInstances()
                            .Cast<EncryptableVolume>()
                            .Join(osVolumes, encryptedvolume => encryptedvolume.DeviceID, osVolume => osVolume.DeviceID,
                                  (encryptedvolume, osVolume) => encryptedvolume))
                {
                    // Only conversionStatus is used afterwards; the other out values are filled
                    // and ignored.
                    returnValue = encryptedvolume.GetConversionStatus(0, out encryptionPercentage, out encryptionFlags, out wipingStatus, out wipingPercentage, out conversionStatus);

                    if (returnValue == (uint)EncryptableVolume.BitLockerReturnCode.Success)
                    {
                        if (conversionStatus == (uint)EncryptableVolume.ConversionStatus.FULLY_ENCRYPTED_WIPE_IN_PROGRESS ||
                            conversionStatus == (uint) EncryptableVolume.ConversionStatus.ENCRYPTION_IN_PROGRESS)
                        {
                            
                            // Logs the drive letter when there is one, otherwise the DeviceID;
                            // every BitLocker log line in this class makes the same choice.
                            _Logger.Info(string.IsNullOrEmpty(encryptedvolume.DriveLetter)
                                             ? string.Format("BitLocker activity is detected for DeviceID [{0}]",
                                                             encryptedvolume.DeviceID)
                                             : string.Format("BitLocker activity is detected for Volume [{0}]",
                                                             encryptedvolume.DriveLetter));
                            encryptedVolumes.Add(encryptedvolume);

                        }
                        else
                        {
                            _Logger.Info(string.IsNullOrEmpty(encryptedvolume.DriveLetter)
                                            ? string.Format("BitLocker activity is not detected for DeviceID [{0}]",
                                                            encryptedvolume.DeviceID)
                                            : string.Format("BitLocker activity is not detected for Volume [{0}]",
                                                            encryptedvolume.DriveLetter));

                        }
                    }
                    else if (returnValue == (uint)EncryptableVolume.BitLockerReturnCode.BitLockerLockedVolume)
                    {

                        _Logger.Info(string.IsNullOrEmpty(encryptedvolume.DriveLetter)
                                         ? string.Format("BitLocker has is has a locked DeviceID {0}", encryptedvolume.DeviceID)
                                         : string.Format("BitLocker has a locked volume for {0}", encryptedvolume.DriveLetter));
                    }
                    else
                    {
                        _Logger.Warn(String.Format("Warning unable to check if BitLocker operation is in progress. BitLocker has return code: {0}", returnValue));
                    }
                    
                }               

                // True if at least one boot volume showed activity. With no boot volumes the loop
                // body never runs and the result is false.
                return encryptedVolumes.Any();

            }
            catch (Exception ex)
            {
                _Logger.Error("Error while checking if Bitlocker Operation is in progress.");
                _Logger.Error(ex.Message);
                throw;
            }
        }

        /// <summary>
        /// Disables key protectors on every boot volume whose protection is on or unknown, and
        /// returns true if at least one call succeeded. The out list holds only the volumes that
        /// were suspended. It is assigned before the query, so it exists, empty, even when no
        /// volume qualifies.
        /// </summary>
        public static bool SuspendBitLockerOnOSVolume(out IList<EncryptableVolume> bitLockerOsVolumes)
        {
            bool isBitlockerSuspended = false;
            bitLockerOsVolumes = new List<EncryptableVolume>();

            try
            {

                var osVolumes = Volume
                    .GetInstances()
                        .Cast<Volume>()
                        .Where(volume => volume.BootVolume.Equals(true));


                foreach (var encryptedvolume in EncryptableVolume
                            .GetInstances()
                                .Cast<EncryptableVolume>()
                                .Join(osVolumes, encryptedvolume => encryptedvolume.DeviceID, osVolume => osVolume.DeviceID,
                                      (encryptedvolume, osVolume) => encryptedvolume))
                {
                   uint protectionStatus;
                   encryptedvolume.GetProtectionStatus(out protectionStatus);
                    if (protectionStatus == (uint) EncryptableVolume.ProtectionStatus.PROTECTION_ON ||
                        protectionStatus == (uint) EncryptableVolume.ProtectionStatus.PROTECTION_UNKNOWN)
                    {
                        // Set RebootCount to 1. This value should always be 1 unless exception arises.
                        uint returnValue = encryptedvolume.DisableKeyProtectors(1);
                        if (returnValue == (uint)EncryptableVolume.BitLockerReturnCode.Success)
                        {
                            _Logger.Info(string.IsNullOrEmpty(encryptedvolume.DriveLetter)
                                            ? string.Format("BitLocker has been suspended for DeviceID {0}", encryptedvolume.DeviceID)
                                            : string.Format("BitLocker has been suspended for volume for {0}",encryptedvolume.DriveLetter));
                            isBitlockerSuspended = true;
                            bitLockerOsVolumes.Add(encryptedvolume);

                        }
                        else if (returnValue == (uint)EncryptableVolume.BitLockerReturnCode.BitLockerLockedVolume)
                        {
                            _Logger.Info(string.IsNullOrEmpty(encryptedvolume.DriveLetter)
                                         ? string.Format("BitLocker has is has a locked DeviceID {0}", encryptedvolume.DeviceID)
                                         : string.Format("BitLocker has a locked volume for {0}", encryptedvolume.DriveLetter));
                        }
                        else
                        {
                            _Logger.Warn(String.Format("Unable to suspend BitLocker. Return code: {0}",
                                                 returnValue));
                        }
                    }
                    
                }
                // A locked volume or a failing return code is logged but does not change the
                // result.
                return isBitlockerSuspended;
            }
            catch (Exception ex)
            {
                _Logger.Info("Error while Suspending BitLocker On OSVolume");
                _Logger.Error(ex.Message);
                throw;
            }
        }

        /// <summary>
        /// Turns key protectors back on for the given volumes and skips any whose protection is
        /// already on. It returns false only when a call fails with a code other than success, no
        /// keys, or not enabled; those two codes are logged and still count as done. An empty list
        /// returns true, and exceptions are not caught here.
        /// </summary>
        public static bool ReEnableBitLockerOnOSVolume(List<EncryptableVolume> bitLockerOsVolumes)
        {
            bool isBitlockerReenabled = true;
            uint protectionStatus;
            foreach (var osVolume in bitLockerOsVolumes)
            {
                osVolume.GetProtectionStatus(out protectionStatus);
                if (protectionStatus == (uint)EncryptableVolume.ProtectionStatus.PROTECTION_OFF ||
                    protectionStatus == (uint)EncryptableVolume.ProtectionStatus.PROTECTION_UNKNOWN)
                {
                    uint returnValue = osVolume.EnableKeyProtectors();
                    if (returnValue == (uint)EncryptableVolume.BitLockerReturnCode.Success)
                    {
                        _Logger.Info(string.IsNullOrEmpty(osVolume.DriveLetter)
                                        ? string.Format("BitLocker protection is resumed for DeviceID {0}", osVolume.DeviceID)
                                        : string.Format("BitLocker protection is resumed for volume  {0}",osVolume.DriveLetter));
                    }
                    else if (returnValue == (uint)EncryptableVolume.BitLockerReturnCode.NoKeysDefinedError)
                    {
                        _Logger.Info(string.IsNullOrEmpty(osVolume.DriveLetter)
                                         ? string.Format("No key protectors exist for DeviceID {0}", osVolume.DeviceID)
                                         : string.Format("No key protectors exist for volume {0}", osVolume.DriveLetter));
                    }
                    else if (returnValue == (uint)EncryptableVolume.BitLockerReturnCode.BitLockerNotEnabledError)
                    {
                        _Logger.Info(string.IsNullOrEmpty(osVolume.DriveLetter)
                                        ? string.Format("Bitlocker is not enabled for DeviceID {0}", osVolume.DeviceID)
                                        : string.Format("Bitlocker is not enabled for volume {0}", osVolume.DriveLetter));
                        
                    }
                    else
                    {
                        _Logger.Warn(String.Format("Failed to resume BitLocker protection. Return code: {0}", returnValue));                        
                        isBitlockerReenabled = false;
                    }
                }
            }
            return isBitlockerReenabled;
        }

        /// <summary>
        /// Order matters. An encryption or wipe in progress makes it return false before anything
        /// changes. Next, no protected boot volume returns false. Only then are protectors
        /// disabled. Any exception from these helpers is logged and becomes false.
        /// </summary>
        public static bool SuspendBitLockerIfEnabled()
        {
            try
            {
                if(IsBitLockerOperationInProgress())
                {
                    _Logger.Info("BitLocker operation is in progress, cannot suspend bitlocker");
                    return false;
                }
                
                // Starts false so that the enabled check writes its status log.
                bool bitlockerStatusLogged = false;
                if(!IsBitLockerEnabledOnAnyOSVolume(ref bitlockerStatusLogged))
                {
                    _Logger.Info("BitLocker is not enabled on any OS volume, no need to suspend BitLocker");
                    return false;
                }


                // Only the boolean result is used here. The success message relies on the reboot
                // count of 1 passed to DisableKeyProtectors.
                IList<EncryptableVolume> bitLockerOsVolumes;
                if (SuspendBitLockerOnOSVolume(out bitLockerOsVolumes))
                {
                    _Logger.Info("Bitlocker protection suspended, will get re-enabled after reboot");
                    return true;
                }

                _Logger.Info("Unable to suspend BitLocker protection");
                return false;
            }
            catch (Exception ex)
            {
                _Logger.Error(string.Format("Error while SuspendBitLockerIsEnabled {0}",ex));
                return false;
            }
        }

        /// <summary>
        /// True only when the TPM reports activated, enabled and owned together. Each query fills
        /// its flag through an out parameter, and any exception from Tpm reaches the caller.
        /// </summary>
        public static bool IsTrustedPlatformModuleUtilized()
        {
            bool isTrustedPlatformModuleUtilized = false;
            Tpm oTpm = new Tpm();
            bool isActivated;
            oTpm.IsActivated(out isActivated);
            bool isEnabled;
            oTpm.IsEnabled(out isEnabled);
            bool isOwned;
            oTpm.IsOwned(out isOwned);

            if (isActivated && isEnabled && isOwned)
            {
                isTrustedPlatformModuleUtilized = true;
            }

            return isTrustedPlatformModuleUtilized;
        }

        private static string GetModel()
        {
            // After SetClassForTest, the fixed server test string is returned when isServer was
            // true and the plain test string otherwise. With a real ComputerSystem, its Model is
            // returned.
            if (_System == null && _isServer)
            {
                return "PoweredgeTestModel";
            }

            return _System != null ? _System.Model : "TestModel";
        }

        private static string GetSystemSkuNumber()
        {
            // Same test fallback as GetModel, but without a server variant.
            return _System != null ? _System.ChassisSKUNumber : "TestSku";
        }

        /// <summary>
        /// Drops the shared ComputerSystem, so that the model and SKU come from fixed strings, and
        /// records which model string GetModel should return.
        /// </summary>
        public static void SetClassForTest( bool isServer = false )
        {
            _System = null;
            _isServer = isServer;
        }

        /// <summary>
        /// Get an instance of the BIOS Password object to check the Password Set property.
        /// </summary>
        /// <param name="passwordType">Should be one of the following: BiosPassword, PriHDSecPassword</param>
        /// <returns></returns>
        public static BiosPasswordStatus GetBiosPasswordStatusFromWmi(string passwordType)
        {
            // Returns the status of the first instance whose NameId equals passwordType exactly,
            // case-sensitive. An instance that throws is logged and skipped, and a failed
            // enumeration is logged. In either case, and when nothing matches, the result falls
            // back to Unknown.
            BiosPasswordStatus value = BiosPasswordStatus.Unknown;
            try
            {
                foreach (PasswordObject instance in PasswordObject.GetInstances())
                {
                    try
                    {
                        if (instance.NameId != passwordType)
                        {
                            continue;
                        }

                        return GetPasswordStatus(instance);
                    }
                    catch (Exception ex)
                    {
                        _Logger.Error("Unable to get Password Set value from WMI class instance", ex);
                    }
                }
            }
            catch (Exception ex)
            {
                _Logger.Error("Unable to get Password Set value from WMI class", ex);
            }
            return value;
        }

        /// <summary>
        /// Get capsule firmware update status
        /// </summary>
        /// <returns>CapsuleUpdate enum</returns>
        public static CapsuleUpdate GetCapsuleUpdateStatus()
        {
            // Scans the enumeration attributes for the first one named CapsuleFirmwareUpdate,
            // ignoring case, whose current value parses into CapsuleUpdate, also ignoring case. A
            // matching name with an unparseable value is passed over and the scan goes on.
            // Enum.TryParse also accepts numeric strings, including ones that no member defines.
            // With no match, or after logged errors, Unknown is returned.
            try
            {
                foreach (EnumerationAttribute instance in EnumerationAttribute.GetInstances())
                {
                    try
                    {
                        string attributeName = instance.AttributeName;
                        string currentValue = instance.CurrentValue;

                        CapsuleUpdate capsuleUpdate;
                        
                        if (CAPSULE_FIRMWARE_UPDATE.Equals(attributeName, StringComparison.OrdinalIgnoreCase) 
                            && Enum.TryParse(currentValue, true, out capsuleUpdate))
                        {
                            return capsuleUpdate;
                        }
                    }
                    catch (Exception ex)
                    {
                        // The null-conditional guards the log line itself; an attribute read that
                        // throws only skips this instance.
                        _Logger.Error("Error fetching property: " + instance?.DisplayName + " of EnumerationAttribute class", ex);
                    }
                }
            }
            catch (Exception ex)
            {
                _Logger.Error("Unable to get the CapsuleFirmwareUpdate wmi class instance", ex);
            }

            return CapsuleUpdate.Unknown;
        }

        /// <summary>
        /// Get whether to bypass BIOS password before queuing firmware packages
        /// </summary>
        /// <returns>BypassPassword enum value</returns>
        public static BypassPassword GetBypassPasswordStatus()
        {
            // Same scan as GetCapsuleUpdateStatus, keyed on the PasswordBypass attribute and
            // parsed into BypassPassword, with Unknown as the fallback.
            try
            {
                foreach (EnumerationAttribute instance in EnumerationAttribute.GetInstances())
                {
                    try
                    {
                        string attributeName = instance.AttributeName;
                        string currentValue = instance.CurrentValue;

                        BypassPassword bypassPassword;

                        if (PASSWORD_BYPASS.Equals(attributeName, StringComparison.OrdinalIgnoreCase) && Enum.TryParse(currentValue, true, out bypassPassword))
                        {
                           return bypassPassword;
                        }
                    }
                    catch (Exception ex)
                    {
                        _Logger.Error("Error fetching property: " + instance?.DisplayName + " of EnumerationAttribute class", ex);
                    }
                }
            }
            catch (Exception ex)
            {
                _Logger.Error("Unable to get the PasswordBypass wmi class instance", ex);
            }

            return BypassPassword.Unknown;
        }

        /// <summary>
        /// Transform a WMI Password object's 'IsPasswordSet' property's value into the correct <see cref="BiosPasswordStatus"/> that is set by the method.
        /// </summary>
        /// <param name="instance">The password object who's 'IsPasswordSet' property value will be used to determin the BiosPasswordStatus.</param>
        /// <returns>A <see cref="BiosPasswordStatus"/> value that can be used to determin if a Bios Password has been set or not.</returns>
        private static BiosPasswordStatus GetPasswordStatus(PasswordObject instance)
        {
            BiosPasswordStatus value = BiosPasswordStatus.Unknown;
            if (instance != null)
            {
                // IsPasswordSet 0 maps to PasswordNotSet and 1 to PasswordSet; any other number,
                // or a null instance, gives Unknown. GetBiosPasswordStatusFromWmi reads NameId
                // first, so it never passes null.
                switch (instance.IsPasswordSet)
                {
                    case 0:
                        return BiosPasswordStatus.PasswordNotSet;

                    case 1:
                        return BiosPasswordStatus.PasswordSet;

                    default:
                        return BiosPasswordStatus.Unknown;
                }
            }
            return value;
        }
    }
}
