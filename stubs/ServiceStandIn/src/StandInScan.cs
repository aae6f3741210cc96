/*
 * Stand-in for the scan of the Torritix client management service: reads the update catalogs (the
 * stand-in's own plain XML, see catalog.xml), keeps the packages for this machine's model that are
 * newer than what is installed, marks those that update an inventoried device, evaluates the
 * client's filter on each and answers with the scan code for the outcome.
 */
namespace Torritix.Obviria.ServiceStandIn
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Configuration;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Xml;
    using System.Xml.Linq;
    using Serialize.Linq.Nodes;
    using Torritix.Obviria.Update;
    using ScanReturnCodes = Torritix.Obviria.Update.ExtendedApplicableUpdatesData.ScanReturnCodes;
    using AuxiliaryScanCodes = Torritix.Obviria.Update.ExtendedApplicableUpdatesData.AuxiliaryScanCodes;
    using Registry = Torritix.Obviria.FrameworkCore.Storage.Registry;

    /// <summary>
    /// One scan (GetApplicableUpdatesData).
    /// </summary>
    internal sealed class StandInScan
    {
        #region Constants

        private const string CATALOG_FILE_SETTING = "StandIn.CatalogFile";
        private const string DEFAULT_CATALOG_FILE = "catalog.xml";
        private const string DEFAULT_CATALOG_MARKER = "$TORRITIX$";
        private const string CATALOG_PATHS_SETTING = StandInService.GENERAL_SETTINGS_KEY + "CustomCatalogPaths";
        private const string DEFAULT_CATALOG_SETTING = StandInService.GENERAL_SETTINGS_KEY + "EnableDefaultTorritixCatalog";

        #endregion

        #region Fields

        private readonly StandInService _Service;
        private readonly ExpressionNode _Filter;
        private readonly Uri _CatalogLocation;
        private readonly Dictionary<string, object> _ExtendedParameters;

        #endregion

        #region Constructors

        /// <summary>
        /// Creates a scan with the client's filter, catalog location and extended parameters.
        /// </summary>
        public StandInScan(StandInService service, ExpressionNode filter, Uri catalogLocation, Dictionary<string, object> extendedParameters)
        {
            _Service = service;
            _Filter = filter;
            _CatalogLocation = catalogLocation;
            _ExtendedParameters = extendedParameters;
        }

        #endregion

        #region Methods

        /// <summary>
        /// The catalog at the given location, else every configured catalog path but "$TORRITIX$";
        /// where there is none, the default one when the default source may be used (the client's
        /// DEFAULT_SOURCELOCATION, else the stored setting; the program's setting, relative to its
        /// folder, else catalog.xml beside it). Empty when no catalog may be read.
        /// </summary>
        private static string[] GetCatalogPaths(Uri catalogLocation, Dictionary<string, object> extendedParameters)
        {
            var paths = catalogLocation != null
                ? new[] { catalogLocation.IsAbsoluteUri ? catalogLocation.LocalPath : catalogLocation.OriginalString }
                : Registry.GetValue(CATALOG_PATHS_SETTING, null) as string[];
            var customPaths = (paths ?? new string[0]).Where(path => path != DEFAULT_CATALOG_MARKER).ToArray();
            if (customPaths.Length > 0)
            {
                return customPaths;
            }

            if (false.Equals(ExtendedParameters.GetValidExtendedParameter(ExtendedParameters.DEFAULT_SOURCELOCATION, extendedParameters) ?? !0.Equals(Registry.GetValue(DEFAULT_CATALOG_SETTING, 1))))
            {
                return new string[0];
            }

            var path = ConfigurationManager.AppSettings[CATALOG_FILE_SETTING] ?? DEFAULT_CATALOG_FILE;
            return new[] { Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, path)) };
        }

        /// <summary>
        /// Runs the scan, reporting its stages to the operation.
        /// </summary>
        public ExtendedApplicableUpdatesData Run(StandInOperation operation)
        {
            var data = ExtendedApplicableUpdatesData.CreateEmptyExtendedApplicableUpdatesData();
            operation.Report(ProgressStage.CheckingUpdatingComponents);

            MachineFile machine;
            List<MachineDevice> devices;
            try
            {
                machine = _Service.Machine;
                devices = machine.Devices;
            }
            catch (Exception ex) when (ex is IOException || ex is XmlException)
            {
                data.SetScanAuxiliaryFlags(AuxiliaryScanCodes.INVENTORY_FILE_UNAVAILABLE);
                data.AddDiagnosticMessage(ex.Message);
                data.SetScanResultCode(ScanReturnCodes.INVENTORY_COLLECTION_FAILED);
                return data;
            }

            if (string.IsNullOrEmpty(machine.SystemId))
            {
                data.SetScanResultCode(ScanReturnCodes.NO_SYSTEM_ID);
                return data;
            }

            var catalogPaths = GetCatalogPaths(_CatalogLocation, _ExtendedParameters);
            if (catalogPaths.Length == 0)
            {
                data.SetScanResultCode(ScanReturnCodes.NO_AVAILABLE_CATALOG);
                return data;
            }

            operation.ThrowIfCanceled();
            operation.Report(ProgressStage.Scanning);
            var forModel = new List<KeyValuePair<string, XElement>>();
            foreach (var catalogPath in catalogPaths)
            {
                XElement catalog;
                try
                {
                    catalog = LoadCatalog(catalogPath);
                }
                catch (Exception ex) when (ex is IOException || ex is XmlException || ex is UnauthorizedAccessException || ex is Win32Exception || ex is InvalidOperationException)
                {
                    data.SetScanAuxiliaryFlags(_CatalogLocation != null ? AuxiliaryScanCodes.CUSTOM_CATALOG_DOWNLOAD_FAILED : AuxiliaryScanCodes.DEFAULT_SYSTEM_CATALOG_DOWNLOAD_FAILED);
                    data.AddFailedCatalog(catalogPath);
                    data.AddDiagnosticMessage(ex.Message);
                    data.SetScanResultCode(ScanReturnCodes.DOWNLOAD_ERROR);
                    return data;
                }

                forModel.AddRange(catalog.Elements("package")
                    .Where(package => ((string)package.Attribute("systemIds") ?? string.Empty).Split(' ').Contains(machine.SystemId))
                    .Select(package => new KeyValuePair<string, XElement>(catalogPath, package)));
            }

            if (forModel.Count == 0)
            {
                data.SetScanAuxiliaryFlags(_CatalogLocation != null ? AuxiliaryScanCodes.CUSTOM_CATALOG_SYSTEM_NOT_SUPPORTED : AuxiliaryScanCodes.INDEX_CATALOG_SYSTEM_NOT_SUPORTED);
                data.SetScanResultCode(ScanReturnCodes.SYSTEM_NOT_SUPPORTED_BY_AVAILABLE_CATALOG);
                return data;
            }

            operation.ThrowIfCanceled();
            operation.Report(ProgressStage.CheckingForUpdates);
            var applicable = new List<TorritixUpdatePackageInfo>();
            var scannedPackages = new Dictionary<string, KeyValuePair<string, XElement>>();
            foreach (var item in forModel)
            {
                var package = item.Value;
                var device = devices.FirstOrDefault(candidate => candidate.Id == (string)package.Attribute("device"));
                if (!scannedPackages.ContainsKey((string)package.Attribute("id")) && (device == null || CompareVersions((string)package.Attribute("version"), device.Version) > 0))
                {
                    applicable.Add(ToPackageInfo(package, device != null));
                    scannedPackages.Add((string)package.Attribute("id"), item);
                }
            }

            _Service.ScannedPackages = scannedPackages;

            var filter = _Filter?.ToExpression<Predicate<SoftwareComponentFilter>>().Compile();
            var filtered = applicable.Where(update => filter == null || filter(new SoftwareComponentFilter(update.Criticality, update.ComponentType, update.Category))).ToList();

            data.SetPdkUpdates(filtered);
            data.SetScanResultCode(filtered.Count == 0 && applicable.Count > 0 ? ScanReturnCodes.ALL_RESULTS_REMOVED_BY_FILTERING : ScanReturnCodes.VALID_RESULT);
            return data;
        }

        /// <summary>
        /// Reads the catalog XML file, or for a .cab the XML file in it (extracted with gcab).
        /// </summary>
        private static XElement LoadCatalog(string catalogPath)
        {
            if (!string.Equals(Path.GetExtension(catalogPath), ".cab", StringComparison.OrdinalIgnoreCase))
            {
                return XDocument.Load(catalogPath).Root;
            }

            var folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
            try
            {
                using (var gcab = Process.Start(new ProcessStartInfo("gcab", "-x -C \"" + folder + "\" \"" + Path.GetFullPath(catalogPath) + "\"") { UseShellExecute = false }))
                {
                    gcab.WaitForExit();
                }

                return XDocument.Load(Directory.GetFiles(folder, "*.xml", SearchOption.AllDirectories).First()).Root;
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        /// <summary>
        /// The package as the scan returns it.
        /// </summary>
        private static TorritixUpdatePackageInfo ToPackageInfo(XElement package, bool isInventoryComponent)
        {
            var type = (string)package.Attribute("type");
            var category = (string)package.Attribute("category");
            return new TorritixUpdatePackageInfo(
                (string)package.Attribute("id"),
                (string)package.Attribute("releaseId"),
                (string)package.Attribute("name"),
                (string)package.Attribute("version"),
                (string)package.Attribute("releaseDate"),
                (string)package.Attribute("file"),
                (long?)package.Attribute("size") ?? 0,
                new ComponentType(type, type),
                (Criticality)Enum.Parse(typeof(Criticality), (string)package.Attribute("criticality") ?? "Undefined"),
                new Category(category, category),
                isInventoryComponent,
                false,
                false);
        }

        /// <summary>
        /// Compares dotted version numbers, else the strings.
        /// </summary>
        internal static int CompareVersions(string left, string right)
        {
            if (Version.TryParse(left, out Version leftVersion) && Version.TryParse(right, out Version rightVersion))
            {
                return leftVersion.CompareTo(rightVersion);
            }

            return string.CompareOrdinal(left, right);
        }

        #endregion
    }
}
