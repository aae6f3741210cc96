/*
 * Strongly typed access to the console messages in Resources.resx, in the form the resource
 * generator writes.
 */
using System.Globalization;
using System.Resources;

namespace Torritix.RALTARIO.CLI.Resources
{
    /// <summary>
    /// Looks up the console messages of the update operations.
    /// </summary>
    internal class Resources
    {
        private static ResourceManager resourceMan;

        /// <summary>
        /// The resource manager of the messages, made on first use.
        /// </summary>
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("Torritix.RALTARIO.CLI.Resources.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        /// <summary>
        /// The culture the messages are looked up in; null means the current UI culture.
        /// </summary>
        internal static CultureInfo Culture { get; set; }

        /// <summary>
        /// Looks up a string similar to: No updates are available for the selected filters.
        /// </summary>
        internal static string AFTER_FILTER_NOT_UPDATES_AVAILABLE => ResourceManager.GetString("AFTER_FILTER_NOT_UPDATES_AVAILABLE", Culture);

        /// <summary>
        /// Looks up a string similar to: The update catalog could not be downloaded.
        /// </summary>
        internal static string CLI_SVC_SCAN_RESULTS_CATALOG_DOWNLOAD_FAILED_MSG => ResourceManager.GetString("CLI_SVC_SCAN_RESULTS_CATALOG_DOWNLOAD_FAILED_MSG", Culture);

        /// <summary>
        /// Looks up a string similar to: Catalogs that are not supported in FIPS mode were found and were not used.
        /// </summary>
        internal static string CLI_SVC_SCAN_RESULTS_FIPS_CATALOG_DETECTED => ResourceManager.GetString("CLI_SVC_SCAN_RESULTS_FIPS_CATALOG_DETECTED", Culture);

        /// <summary>
        /// Looks up a string similar to: Canceling the driver install operation...
        /// </summary>
        internal static string UPDATE_CLI_SVC_ADR_CANCELING => ResourceManager.GetString("UPDATE_CLI_SVC_ADR_CANCELING", Culture);

        /// <summary>
        /// Looks up a string similar to: Checking for applicable drivers...
        /// </summary>
        internal static string UPDATE_CLI_SVC_ADR_CHECKING => ResourceManager.GetString("UPDATE_CLI_SVC_ADR_CHECKING", Culture);

        /// <summary>
        /// Looks up a string similar to: Downloading the driver library: {0} of {1} ({2:0}%)
        /// </summary>
        internal static string UPDATE_CLI_SVC_ADR_DOWNLOADED_PERCENT => ResourceManager.GetString("UPDATE_CLI_SVC_ADR_DOWNLOADED_PERCENT", Culture);

        /// <summary>
        /// Looks up a string similar to: Downloading the driver library...
        /// </summary>
        internal static string UPDATE_CLI_SVC_ADR_DOWNLOADING => ResourceManager.GetString("UPDATE_CLI_SVC_ADR_DOWNLOADING", Culture);

        /// <summary>
        /// Looks up a string similar to: An error occurred while installing drivers.
        /// </summary>
        internal static string UPDATE_CLI_SVC_ADR_ERROR_OCCURRED => ResourceManager.GetString("UPDATE_CLI_SVC_ADR_ERROR_OCCURRED", Culture);

        /// <summary>
        /// Looks up a string similar to: Extracting the driver library...
        /// </summary>
        internal static string UPDATE_CLI_SVC_ADR_EXTRACTING_CAB => ResourceManager.GetString("UPDATE_CLI_SVC_ADR_EXTRACTING_CAB", Culture);

        /// <summary>
        /// Looks up a string similar to: Finishing the cancellation of the driver install operation...
        /// </summary>
        internal static string UPDATE_CLI_SVC_ADR_FINISHING_CANCELING => ResourceManager.GetString("UPDATE_CLI_SVC_ADR_FINISHING_CANCELING", Culture);

        /// <summary>
        /// Looks up a string similar to: Installing driver {0} of {1}: {2}
        /// </summary>
        internal static string UPDATE_CLI_SVC_ADR_INSTALLING_UPDATES => ResourceManager.GetString("UPDATE_CLI_SVC_ADR_INSTALLING_UPDATES", Culture);

        /// <summary>
        /// Looks up a string similar to: Validating the driver library...
        /// </summary>
        internal static string UPDATE_CLI_SVC_ADR_VALIDATING_CAB => ResourceManager.GetString("UPDATE_CLI_SVC_ADR_VALIDATING_CAB", Culture);

        /// <summary>
        /// Looks up a string similar to: An error occurred while applying updates.
        /// </summary>
        internal static string UPDATE_CLI_SVC_APPLY_ERROR_OCCURRED => ResourceManager.GetString("UPDATE_CLI_SVC_APPLY_ERROR_OCCURRED", Culture);

        /// <summary>
        /// Looks up a string similar to: Canceling the apply updates operation...
        /// </summary>
        internal static string UPDATE_CLI_SVC_APPLY_UPDATES_CANCELING => ResourceManager.GetString("UPDATE_CLI_SVC_APPLY_UPDATES_CANCELING", Culture);

        /// <summary>
        /// Looks up a string similar to: Finishing the cancellation of the apply updates operation...
        /// </summary>
        internal static string UPDATE_CLI_SVC_APPLY_UPDATES_FINISHING_CANCELING => ResourceManager.GetString("UPDATE_CLI_SVC_APPLY_UPDATES_FINISHING_CANCELING", Culture);

        /// <summary>
        /// Looks up a string similar to: Canceling the scan operation...
        /// </summary>
        internal static string UPDATE_CLI_SVC_CANCELING => ResourceManager.GetString("UPDATE_CLI_SVC_CANCELING", Culture);

        /// <summary>
        /// Looks up a string similar to: Cancellation requested. Waiting for the current operation to stop...
        /// </summary>
        internal static string UPDATE_CLI_SVC_CANCELING_INITIATED => ResourceManager.GetString("UPDATE_CLI_SVC_CANCELING_INITIATED", Culture);

        /// <summary>
        /// Looks up a string similar to: The cancellation is already in progress.
        /// </summary>
        internal static string UPDATE_CLI_SVC_CANCELING_INPROGRESS => ResourceManager.GetString("UPDATE_CLI_SVC_CANCELING_INPROGRESS", Culture);

        /// <summary>
        /// Looks up a string similar to: The operation was canceled.
        /// </summary>
        internal static string UPDATE_CLI_SVC_CANCELING_SUCCESSFULL => ResourceManager.GetString("UPDATE_CLI_SVC_CANCELING_SUCCESSFULL", Culture);

        /// <summary>
        /// Looks up a string similar to: Do you want to cancel the current operation? (yes/no)
        /// </summary>
        internal static string UPDATE_CLI_SVC_CANCEL_CONFIRM => ResourceManager.GetString("UPDATE_CLI_SVC_CANCEL_CONFIRM", Culture);

        /// <summary>
        /// Looks up a string similar to: The operation continues.
        /// </summary>
        internal static string UPDATE_CLI_SVC_CANCEL_USR_REQUEST_NO => ResourceManager.GetString("UPDATE_CLI_SVC_CANCEL_USR_REQUEST_NO", Culture);

        /// <summary>
        /// Looks up a string similar to: Checking for updates of the application components...
        /// </summary>
        internal static string UPDATE_CLI_SVC_CONFIGURED => ResourceManager.GetString("UPDATE_CLI_SVC_CONFIGURED", Culture);

        /// <summary>
        /// Looks up a string similar to: Determining the available updates...
        /// </summary>
        internal static string UPDATE_CLI_SVC_DETERMING_UPDATES => ResourceManager.GetString("UPDATE_CLI_SVC_DETERMING_UPDATES", Culture);

        /// <summary>
        /// Looks up a string similar to: : {0} of {1} ({2:0}%)
        /// </summary>
        internal static string UPDATE_CLI_SVC_DOWNLOADED_PERCENT => ResourceManager.GetString("UPDATE_CLI_SVC_DOWNLOADED_PERCENT", Culture);

        /// <summary>
        /// Looks up a string similar to: Downloaded {0} of {1} updates
        /// </summary>
        internal static string UPDATE_CLI_SVC_DOWNLOADED_UPDATES => ResourceManager.GetString("UPDATE_CLI_SVC_DOWNLOADED_UPDATES", Culture);

        /// <summary>
        /// Looks up a string similar to: Downloading {0} of {1} updates
        /// </summary>
        internal static string UPDATE_CLI_SVC_DOWNLOADING_UPDATES => ResourceManager.GetString("UPDATE_CLI_SVC_DOWNLOADING_UPDATES", Culture);

        /// <summary>
        /// Looks up a string similar to: An error occurred while checking for updates.
        /// </summary>
        internal static string UPDATE_CLI_SVC_ERROR_OCCURRED => ResourceManager.GetString("UPDATE_CLI_SVC_ERROR_OCCURRED", Culture);

        /// <summary>
        /// Looks up a string similar to: Finishing the cancellation of the scan operation...
        /// </summary>
        internal static string UPDATE_CLI_SVC_FINISHING_CANCELING => ResourceManager.GetString("UPDATE_CLI_SVC_FINISHING_CANCELING", Culture);

        /// <summary>
        /// Looks up a string similar to: Initializing...
        /// </summary>
        internal static string UPDATE_CLI_SVC_INITIALIZE => ResourceManager.GetString("UPDATE_CLI_SVC_INITIALIZE", Culture);

        /// <summary>
        /// Looks up a string similar to: Installing update {0} of {1}: {2}
        /// </summary>
        internal static string UPDATE_CLI_SVC_INSTALLING_UPDATES => ResourceManager.GetString("UPDATE_CLI_SVC_INSTALLING_UPDATES", Culture);

        /// <summary>
        /// Looks up a string similar to: Scanning the system...
        /// </summary>
        internal static string UPDATE_CLI_SVC_SCANNING => ResourceManager.GetString("UPDATE_CLI_SVC_SCANNING", Culture);

        /// <summary>
        /// Looks up a string similar to: An error occurred while determining the available updates.
        /// </summary>
        internal static string UPDATE_CLI_SVC_SCAN_ERRORRESULTS => ResourceManager.GetString("UPDATE_CLI_SVC_SCAN_ERRORRESULTS", Culture);

        /// <summary>
        /// Looks up a string similar to: The update catalog could not be downloaded because of a network error.
        /// </summary>
        internal static string UPDATE_CLI_SVC_SCAN_RESULTS_CATALOG_DOWNLOAD_FAILED_NETWORK => ResourceManager.GetString("UPDATE_CLI_SVC_SCAN_RESULTS_CATALOG_DOWNLOAD_FAILED_NETWORK", Culture);

        /// <summary>
        /// Looks up a string similar to: The update catalog could not be downloaded because of a security error.
        /// </summary>
        internal static string UPDATE_CLI_SVC_SCAN_RESULTS_CATALOG_DOWNLOAD_FAILED_SEC => ResourceManager.GetString("UPDATE_CLI_SVC_SCAN_RESULTS_CATALOG_DOWNLOAD_FAILED_SEC", Culture);

        /// <summary>
        /// Looks up a string similar to: The system inventory could not be collected.
        /// </summary>
        internal static string UPDATE_CLI_SVC_SCAN_RESULTS_INVENTORY_COLLECTION_FAILED_MSG => ResourceManager.GetString("UPDATE_CLI_SVC_SCAN_RESULTS_INVENTORY_COLLECTION_FAILED_MSG", Culture);

        /// <summary>
        /// Looks up a string similar to: No update catalog is available for this system.
        /// </summary>
        internal static string UPDATE_CLI_SVC_SCAN_RESULTS_NO_UPDATE_INFO => ResourceManager.GetString("UPDATE_CLI_SVC_SCAN_RESULTS_NO_UPDATE_INFO", Culture);

        /// <summary>
        /// Looks up a string similar to: Some catalogs do not support this system, so their updates were not considered.
        /// </summary>
        internal static string UPDATE_CLI_SVC_SCAN_RESULTS_PLATFORM_NOT_SUPPORTED_MSG => ResourceManager.GetString("UPDATE_CLI_SVC_SCAN_RESULTS_PLATFORM_NOT_SUPPORTED_MSG", Culture);

        /// <summary>
        /// Looks up a string similar to: This system is not supported by the available update catalog.
        /// </summary>
        internal static string UPDATE_CLI_SVC_SCAN_RESULTS_SYSTEM_NOT_SUPPORTED_IN_CATALOG => ResourceManager.GetString("UPDATE_CLI_SVC_SCAN_RESULTS_SYSTEM_NOT_SUPPORTED_IN_CATALOG", Culture);

        /// <summary>
        /// Looks up a string similar to: This system is not supported by any update catalog.
        /// </summary>
        internal static string UPDATE_CLI_SVC_SCAN_RESULTS_SYSTEM_NOT_SUPPORTED_MSG => ResourceManager.GetString("UPDATE_CLI_SVC_SCAN_RESULTS_SYSTEM_NOT_SUPPORTED_MSG", Culture);

        /// <summary>
        /// Looks up a string similar to: The system could not be identified.
        /// </summary>
        internal static string UPDATE_CLI_SVC_SCAN_RESULTS_UNKNOWN_SYSTEM => ResourceManager.GetString("UPDATE_CLI_SVC_SCAN_RESULTS_UNKNOWN_SYSTEM", Culture);

        /// <summary>
        /// Looks up a string similar to: Creating a system restore point...
        /// </summary>
        internal static string UPDATE_CLI_SVC_SYSTEM_RESTORE_POINT => ResourceManager.GetString("UPDATE_CLI_SVC_SYSTEM_RESTORE_POINT", Culture);

        /// <summary>
        /// Looks up a string similar to: Unexpected response '{0}'. Please enter yes or no.
        /// </summary>
        internal static string UPDATE_CLI_UNEXPECTED_RESPONSE => ResourceManager.GetString("UPDATE_CLI_UNEXPECTED_RESPONSE", Culture);
    }
}
