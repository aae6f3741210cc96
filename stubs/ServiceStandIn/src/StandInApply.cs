/*
 * Stand-in for the install of updates by the Torritix client management service: fetches each
 * requested package's file from the folder of the catalog its scan found it in into the download
 * folder, checks its SHA-256 with the verification library, asks for the BIOS password (sent with
 * the command, else the one stored in the settings) where the machine has one, records the
 * new version (and a BitLocker suspension when asked) in the state file and answers with a code per
 * package. Nothing is run and nothing is rebooted.
 */
namespace Torritix.Obviria.ServiceStandIn
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Security.Cryptography;
    using System.Xml.Linq;
    using Torritix.Obviria.FrameworkCore.Utility;
    using Torritix.Obviria.Update;
    using Torritix.Obviria.UserSettings.Configuration.Security;
    using Torritix.Obviria.Verification;
    using Registry = Torritix.Obviria.FrameworkCore.Storage.Registry;

    /// <summary>
    /// One install of updates (ApplyUpdates).
    /// </summary>
    internal sealed class StandInApply
    {
        #region Constants

        private const string DOWNLOAD_PATH_SETTING = StandInService.GENERAL_SETTINGS_KEY + "DownloadPath";
        private const string BIOS_PASSWORD_SETTING = StandInService.GENERAL_SETTINGS_KEY + "BIOSCredential";
        private const string DEFAULT_DOWNLOAD_FOLDER = "downloads";
        private const string BIOS_TYPE = "BIOS";

        #endregion

        #region Fields

        private readonly StandInService _Service;
        private readonly List<TorritixUpdatePackageInfo> _Updates;
        private readonly Dictionary<string, object> _ExtendedParameters;

        #endregion

        #region Constructors

        /// <summary>
        /// Creates an install of the given scanned packages, with the client's extended
        /// parameters.
        /// </summary>
        public StandInApply(StandInService service, List<TorritixUpdatePackageInfo> updates, Dictionary<string, object> extendedParameters)
        {
            _Service = service;
            _Updates = updates ?? new List<TorritixUpdatePackageInfo>();
            _ExtendedParameters = extendedParameters;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Downloads every package, then installs those whose download was sound, reporting both
        /// stages to the operation.
        /// </summary>
        public ExtendedUpdatesApplyResult Run(StandInOperation operation)
        {
            var machine = _Service.Machine;
            var downloadFolder = Registry.GetValue(DOWNLOAD_PATH_SETTING, null) as string;
            if (string.IsNullOrEmpty(downloadFolder))
            {
                downloadFolder = Path.Combine(Path.GetDirectoryName(machine.StatePath), DEFAULT_DOWNLOAD_FOLDER);
            }

            var total = _Updates.Count;
            var totalBytes = _Updates.Sum(update => update.FileSize);
            long bytesDone = 0;
            var packages = new Dictionary<TorritixUpdatePackageInfo, XElement>();
            for (int i = 0; i < total; i++)
            {
                operation.ThrowIfCanceled();
                operation.ReportBytes(bytesDone, totalBytes);
                operation.Report(ProgressStage.Downloading, totalBytes == 0 ? 0 : (float)bytesDone / totalBytes, i + 1, total, _Updates[i].Name);
                if (_Service.ScannedPackages.TryGetValue(_Updates[i].Identifier, out var scanned) && Download(scanned.Value, Path.GetDirectoryName(Path.GetFullPath(scanned.Key)), downloadFolder))
                {
                    packages.Add(_Updates[i], scanned.Value);
                }

                bytesDone += _Updates[i].FileSize;
            }

            operation.ReportBytes(bytesDone, totalBytes);
            var results = new List<ExtensibleUpdateComponentApplyResult>();
            for (int i = 0; i < total; i++)
            {
                operation.ThrowIfCanceled();
                operation.Report(ProgressStage.Applying, (float)i / total, i + 1, total, _Updates[i].Name);
                results.Add(new ExtensibleUpdateComponentApplyResult(packages.TryGetValue(_Updates[i], out XElement package) ? Install(machine, package) : ExtensibleApplyResultCode.DownloadFailed, _Updates[i]));
            }

            return new ExtendedUpdatesApplyResult(results, null, results.Any(result => result.Code == ExtensibleApplyResultCode.RequiresReboot));
        }

        /// <summary>
        /// Copies the package's file into the download folder; false when it cannot be had or its
        /// SHA-256 differs from the catalog's.
        /// </summary>
        private static bool Download(XElement package, string catalogFolder, string downloadFolder)
        {
            var file = (string)package.Attribute("file") ?? string.Empty;
            var target = Path.Combine(downloadFolder, Path.GetFileName(file));
            try
            {
                Directory.CreateDirectory(downloadFolder);
                File.Copy(Path.Combine(catalogFolder, file), target, true);
                return VerificationProvider.VerifyHash(target, (string)package.Attribute("sha256"), HashType.SHA256);
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException || ex is ArgumentException || ex is NotSupportedException)
            {
                return false;
            }
        }

        /// <summary>
        /// Installs one downloaded package: a BIOS update on a machine with a BIOS password needs
        /// the password blob and key that open to it, else the stored password that does; when
        /// BitLocker suspension is asked and the boot volume is protected, the suspension is
        /// recorded first.
        /// </summary>
        private ExtensibleApplyResultCode Install(MachineFile machine, XElement package)
        {
            if ((string)package.Attribute("type") == BIOS_TYPE)
            {
                if (!string.IsNullOrEmpty(machine.BiosPassword))
                {
                    var blob = ExtendedParameters.GetValidExtendedParameter(ExtendedParameters.BIOS_PASSWORD_BLOB, _ExtendedParameters) as string;
                    var key = ExtendedParameters.GetValidExtendedParameter(ExtendedParameters.BIOS_PASSWORD_ENCRYPTION_KEY, _ExtendedParameters) as string;
                    var isSent = !string.IsNullOrEmpty(blob) && !string.IsNullOrEmpty(key);
                    var stored = isSent ? null : Registry.GetValue(BIOS_PASSWORD_SETTING, null) as string;
                    if (!isSent && string.IsNullOrEmpty(stored))
                    {
                        return ExtensibleApplyResultCode.BIOSPasswordRequired;
                    }

                    try
                    {
                        if ((isSent ? BlobHelper.ConvertBlob(blob, key) : RemoteSafeguard.Unprotect(stored, false)) != machine.BiosPassword)
                        {
                            return ExtensibleApplyResultCode.IncorrectBIOSPassword;
                        }
                    }
                    catch (Exception ex) when (ex is DataMisMatchException || ex is DataExpiredException || ex is CryptographicException || ex is FormatException)
                    {
                        return ExtensibleApplyResultCode.IncorrectBIOSPassword;
                    }
                }

                if (true.Equals(ExtendedParameters.GetValidExtendedParameter(ExtendedParameters.SUSPEND_BITLOCKER, _ExtendedParameters)))
                {
                    foreach (var volume in machine.Volumes.Where(item => item.BootVolume && item.ProtectionStatus != 0))
                    {
                        machine.RecordBitLockerSuspension(volume.DeviceId);
                    }
                }
            }

            machine.RecordInstall((string)package.Attribute("device"), (string)package.Attribute("version"));
            return (bool?)package.Attribute("reboot") == true ? ExtensibleApplyResultCode.RequiresReboot : ExtensibleApplyResultCode.Succeeded;
        }

        #endregion
    }
}
