/*
 * Stand-in for the Advanced Driver Restore of the Torritix client management service: fetches the
 * driver library (a cabinet, read with gcab, or the folder it was made from), checks that it holds
 * the stand-in's own manifest (drivers.xml, see drivers/ beside the project) and the driver files
 * it names, and installs each driver whose device the machine has by recording the new version in
 * the state file. Nothing is ever installed for real.
 */
namespace Torritix.Obviria.ServiceStandIn
{
    using System;
    using System.Collections.Generic;
    using System.Configuration;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Xml;
    using System.Xml.Linq;
    using Torritix.Obviria.Update;
    using Registry = Torritix.Obviria.FrameworkCore.Storage.Registry;

    /// <summary>
    /// One driver restore (ApplyDriverRestoreExtParams).
    /// </summary>
    internal sealed class StandInDriverRestore
    {
        #region Constants

        private const string MANIFEST_FILE = "drivers.xml";
        private const string DRIVER_LIBRARY_SETTING = "StandIn.DriverLibrary";
        private const string DEFAULT_DRIVER_LIBRARY = "drivers.cab";
        private const string LIBRARY_PATH_SETTING = StandInService.DRIVER_RESTORE_SETTINGS_KEY + "CabPath";
        private const string TORRITIX_SOURCE_SETTING = StandInService.DRIVER_RESTORE_SETTINGS_KEY + "IsCabSourceTorritix";
        private const int BUFFER_SIZE = 4096;

        #endregion

        #region Fields

        private readonly StandInService _Service;
        private readonly Uri _CabFilePath;

        #endregion

        #region Constructors

        /// <summary>
        /// Creates a driver restore from the given library; without one the library is fetched
        /// from the stored or the default location.
        /// </summary>
        public StandInDriverRestore(StandInService service, Uri cabFilePath)
        {
            _Service = service;
            _CabFilePath = cabFilePath;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Runs the restore, reporting its stages to the operation: one result per driver of the
        /// library, completed when installed now, installed only when the device already has that
        /// version or a newer one, neither when the machine has no such device.
        /// </summary>
        public DriverRestoreApplyResult Run(StandInOperation operation)
        {
            var libraryPath = GetLibraryPath();
            var folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
            try
            {
                var drivers = Open(libraryPath, folder, operation);
                var devices = _Service.Machine.Devices;
                var results = new List<DriverInstallResult>();
                for (int i = 0; i < drivers.Count; i++)
                {
                    operation.ThrowIfCanceled();
                    var driver = drivers[i];
                    var version = (string)driver.Attribute("version");
                    var device = devices.FirstOrDefault(item => item.Id == (string)driver.Attribute("device"));
                    operation.Report(ProgressStage.Applying, (float)i / drivers.Count, i + 1, drivers.Count, (string)driver.Attribute("name"));
                    if (device == null)
                    {
                        results.Add(new DriverInstallResult((string)driver.Attribute("name"), false, false, false));
                    }
                    else if (StandInScan.CompareVersions(version, device.Version) <= 0)
                    {
                        results.Add(new DriverInstallResult(device.Name, false, true, false));
                    }
                    else
                    {
                        operation.ThrowIfCanceled();
                        _Service.Machine.RecordInstall(device.Id, version);
                        results.Add(new DriverInstallResult(device.Name, true, true, (bool?)driver.Attribute("reboot") ?? false));
                    }
                }

                return new DriverRestoreApplyResult(DateTime.Now, results, results.Any(result => result.IsRebootRequired));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        /// <summary>
        /// The library at the given location, else the one stored in the settings as not from
        /// Torritix, else the default one (the program's setting, relative to its folder, else
        /// drivers.cab beside it).
        /// </summary>
        private string GetLibraryPath()
        {
            if (_CabFilePath != null)
            {
                return _CabFilePath.IsAbsoluteUri ? _CabFilePath.LocalPath : _CabFilePath.OriginalString;
            }

            var storedPath = Registry.GetValue(LIBRARY_PATH_SETTING, null) as string;
            if (!string.IsNullOrEmpty(storedPath) && 0.Equals(Registry.GetValue(TORRITIX_SOURCE_SETTING, 1)))
            {
                return storedPath;
            }

            var path = ConfigurationManager.AppSettings[DRIVER_LIBRARY_SETTING] ?? DEFAULT_DRIVER_LIBRARY;
            return Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, path));
        }

        /// <summary>
        /// Fetches, validates and extracts the library into the work folder and returns the
        /// drivers of its manifest. A folder is read in place.
        /// </summary>
        private static List<XElement> Open(string libraryPath, string folder, StandInOperation operation)
        {
            var libraryFolder = libraryPath;
            if (!Directory.Exists(libraryPath))
            {
                var cab = Fetch(libraryPath, folder, operation);
                operation.ThrowIfCanceled();
                operation.Report(ProgressStage.ValidatingAdrCab);
                if (!RunGcab("-t \"" + cab + "\"").Split('\n').Any(name => name.Trim() == MANIFEST_FILE))
                {
                    throw new InvalidDriverPackageException("The driver library holds no " + MANIFEST_FILE + ".");
                }

                operation.ThrowIfCanceled();
                operation.Report(ProgressStage.ExtractingAdrCab);
                libraryFolder = Directory.CreateDirectory(Path.Combine(folder, "library")).FullName;
                RunGcab("-x -C \"" + libraryFolder + "\" \"" + cab + "\"");
            }

            try
            {
                var manifest = XDocument.Load(Path.Combine(libraryFolder, MANIFEST_FILE)).Root;
                var drivers = manifest.Elements("driver").ToList();
                if (manifest.Name != "drivers" || drivers.Count == 0 || drivers.Any(driver => !File.Exists(Path.Combine(libraryFolder, (string)driver.Attribute("file") ?? string.Empty))))
                {
                    throw new InvalidDriverPackageException("The driver library manifest names no drivers or files the library does not hold.");
                }

                return drivers;
            }
            catch (Exception ex) when (ex is IOException || ex is XmlException)
            {
                throw new InvalidDriverPackageException("The driver library manifest cannot be read: " + ex.Message, ex);
            }
        }

        /// <summary>
        /// Copies the library into the work folder, reporting the bytes; a library that cannot
        /// be read fails as a download.
        /// </summary>
        private static string Fetch(string libraryPath, string folder, StandInOperation operation)
        {
            var downloaded = Path.Combine(folder, Path.GetFileName(libraryPath));
            try
            {
                using (var source = File.OpenRead(libraryPath))
                using (var target = File.Create(downloaded))
                {
                    var buffer = new byte[BUFFER_SIZE];
                    long bytesDownloaded = 0;
                    int read;
                    operation.ReportBytes(0, source.Length);
                    operation.Report(ProgressStage.Downloading);
                    while ((read = source.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        operation.ThrowIfCanceled();
                        target.Write(buffer, 0, read);
                        bytesDownloaded += read;
                        operation.ReportBytes(bytesDownloaded, source.Length);
                    }
                }
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException || ex is NotSupportedException)
            {
                throw new RemoteDownloadException("The driver library could not be downloaded: " + ex.Message, ex);
            }

            operation.Report(ProgressStage.Downloading, 1);
            return downloaded;
        }

        /// <summary>
        /// Runs gcab and returns what it lists; a file gcab cannot read as a cabinet is not a
        /// driver package.
        /// </summary>
        private static string RunGcab(string arguments)
        {
            using (var gcab = Process.Start(new ProcessStartInfo("gcab", arguments) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true }))
            {
                var output = gcab.StandardOutput.ReadToEnd();
                var error = gcab.StandardError.ReadToEnd();
                gcab.WaitForExit();
                if (gcab.ExitCode != 0)
                {
                    throw new InvalidDriverPackageException("The driver library is not a cabinet: " + error.Trim());
                }

                return output;
            }
        }

        #endregion
    }
}
