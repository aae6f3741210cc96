/*
 * Runs one command-line scan for applicable updates. Run marks the process as running, shows a
 * working indicator and starts an asynchronous check through UpdateCliModel. It then polls
 * IsRunning every 1250 ms until a completion, failure or cancellation callback clears it. Every
 * callback sets Program.ReturnCode and clears IsRunning, so these two values are the state the
 * parts share. Completion logs the updates and may narrow them to inventory components, warns
 * about power and dependencies, and writes a report when ReportPath is set, while failure maps
 * exception kinds to specific return codes.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading;
using System.Linq;
using Torritix.Obviria.Configuration;
using Torritix.Obviria.FrameworkCore;
using Torritix.Obviria.Update;
using Torritix.RALTARIO.CLI.Log;

namespace Torritix.RALTARIO.CLI.Operations
{
    public class ScanUpdatesConsole : IConsoleProcess
    {
        private DateTime _lastSystemBootUpTime = DateTime.Now.ToUniversalTime();
        /// <summary>
        /// Taken once at construction and read twice: for the reboot-pending check before scanning
        /// and for the OOBE state when a scan fails.
        /// </summary>
        private ServiceStateMonitor _Monitor = StateMonitorFactory.GetInstance();
        private const string MSG_APP_ERROR = "Scan updates action ended due to an unknown error.";
        /// <summary>
        /// Holds the scan options from the constructor, performs the scan and keeps the extended
        /// scan data that the completion handler reads when no updates are found.
        /// </summary>
        private UpdateCliModel _updateCliModel;

        /// <summary>
        /// The polling loop in Run ends only when this becomes false, so every terminal path of the
        /// scan must clear it.
        /// </summary>
        public bool IsRunning { get; private set; }
        /// <summary>
        /// When null or empty, no report is written; otherwise the completion handler generates a
        /// report into this folder.
        /// </summary>
        public string ReportPath { get; set; }

        /// <summary>
        /// constructor for ScanUpdatesConsole class
        /// </summary>
        /// <param name="filter">filter expression for updates CAB</param>
        /// <param name="catalogPath">URL/path to the updates CAB file</param>
        /// <param name="rebootConsent">flag to indicate a system reboot consent</param>
        /// <param name="reportPath">Path of the folder to save the scan report</param>
        /// <param name="isDefaultSourceLocation">indicates is default source is used as a catalog source</param>
        public ScanUpdatesConsole(Expression<Predicate<SoftwareComponentFilter>> filter = null, Uri catalogPath = null, bool rebootConsent = false, string reportPath = null, bool? isDefaultSourceLocation = false)
        {
            IsRunning = false;
            // Options are only copied into the model here; nothing is validated until the scan
            // runs.
            _updateCliModel = new UpdateCliModel();
            _updateCliModel.Filter = filter;
            _updateCliModel.CatalogPath = catalogPath;
            _updateCliModel.RebootConsent = rebootConsent;
            _updateCliModel.IsDefaultSourceLocation = isDefaultSourceLocation;
            ReportPath = reportPath;
        }

        #region IConsoleProcess Implementation

        /// <summary>
        /// Runs the check for updates console
        /// </summary>
        public void Run()
        {
            // Set before the scan starts so that a callback completing inside GetApplicableUpdates
            // can clear it first; setting it afterwards would overwrite that and the loop would
            // never end.
            IsRunning = true;

            Program.ShowWorkingIndicator();

            try
            {
                CheckForUpdates();
                // There is no timeout: if no callback ever clears IsRunning, Run keeps sleeping.
                while (IsRunning)
                {
                    Thread.Sleep(1250);
                }
            }
            catch (Exception ex)
            {
                // When the service has stopped, the error messages are suppressed, but the return
                // code is still FatalError.
                if (!UpdateCliModel.CheckIfServiceStopped())
                {
                    CliLog.LogDebug(ex.Message, ex);
                    CliLog.LogInfo(MSG_APP_ERROR, true, true);
                }                
                Program.ReturnCode = ReturnCodes.FatalError;
            }
        }

        /// <summary>
        /// True only when the first configured custom catalog path exists and is not the
        /// "$TORRITIX$" marker; an empty list counts as not custom.
        /// </summary>
        public static bool IsCatalogRegistrySettingCustom
        {
            get
            {
                var path = Obviria.UserSettings.Configuration.Settings.General.CustomCatalogPaths.FirstOrDefault();
                // Only the first configured path is considered, and FirstOrDefault gives null for
                // an empty list. string.Equals is ordinal and case-sensitive, so a marker with
                // different casing counts as custom.
                return path != null && !path.Equals("$TORRITIX$");
            }
        }

        #endregion

        /// <summary>
        /// Check applicable updates with optional filtering
        /// </summary>
        private void CheckForUpdates()
        {
            try
            {

                // A pending reboot ends the run before any scan starts; clearing IsRunning lets
                // Run's loop exit on its next check.
                if (ServiceStateMonitor.IsRebootNeeded(_Monitor.CurrentServiceState))
                {
                    CliLog.LogInfo(Constants.MSG_SERVICE_IN_REBOOTREQUIRED_STATE, false, true);                    
                    Program.ReturnCode = ReturnCodes.RebootPendingError;
                    IsRunning = false;
                    return;
                }

               
                CliLog.LogInfo("Checking for updates...", false, true);
                // This is a static flag on UpdateCliModel, so it is set for the whole process, not
                // only for this instance's model.
                UpdateCliModel.CancelWaitsForService = true;
               
                // Run's loop ends as soon as any of these three callbacks clears IsRunning.
                _updateCliModel.GetApplicableUpdates(
                        CheckForUpdates_Complete,
                        CheckForUpdates_Failed,
                        DoScan_Cancellation);
            }
            catch (Exception ex)
            {
                // Exceptions thrown while starting the scan go through the same handler as
                // asynchronous failures, so both produce the same return codes.
                CheckForUpdates_Failed(ex);      
            }

        }

        private void CheckForUpdates_Failed(Exception ex)
        {
            // Cleared first so that Run's loop ends whichever branch below returns.
            IsRunning = false;
            CliLog.LogDebug(ex.Message, ex);
            // Filled by the out parameters of the type checks below and logged at debug level.
            string message = string.Empty;

            // The checks run in order and the first match wins, so a stopped service reports
            // ServiceIsStopped even when the exception is also a busy or cancel exception.
            if (UpdateCliModel.CheckIfServiceStopped())
            {
                CliLog.LogInfo(Constants.MSG_SERVICE_STOPPED_ERROR, true, true);
                Program.ReturnCode = ReturnCodes.ServiceIsStopped;
                return;
            }           
              

            if (ServiceBusyException.IsServiceBusyException(ex, out message))
            {
                CliLog.LogDebug(message);
                CliLog.LogInfo(Constants.MSG_SERVICE_BUSY_ERROR, true, true);
                Program.ReturnCode = ReturnCodes.ServiceIsBusy;
                return;
            }

            if (ExceptionUtility.CheckExceptionType<OperationCanceledException>(ex, out message))
            {
                CliLog.LogDebug(message);
                CliLog.LogInfo("The scan operation was canceled.", false, true);
                Program.ReturnCode = ReturnCodes.ScanCheckForUpdatesCancelledError;
                return;
            }

            if (ServiceBlockedException.IsExceptionServiceInit(ex))
            {
                CliLog.LogInfo(Constants.MSG_SERVICE_STOPPED_ERROR, true, true);
                Program.ReturnCode = ReturnCodes.ServiceIsStopped;
                return;

            }
            // Unlike the other checks, this one reads the monitor's state rather than the
            // exception.
            if (_Monitor.IsOOBEInProgress)
            {
                CliLog.LogInfo(Constants.MSG_SERVICE_OOBE_IN_PROGRESS, true, true);
                Program.ReturnCode = ReturnCodes.ServiceOOBEInProgress;
                return;
            }
            if (ex.InnerException != null)
            {
                if (ExceptionUtility.CheckExceptionType<OperationCanceledException>(ex, out message))
                {
                    CliLog.LogDebug(message);
                    CliLog.LogInfo("The scan operation was canceled.", false, true);
                    Program.ReturnCode = ReturnCodes.DriverInstallCancelledError;
                    return;
                }
                if (ServiceBlockedException.IsExceptionServiceInit(ex))
                {
                    CliLog.LogInfo(Constants.MSG_SERVICE_STOPPED_ERROR, true, true);
                    Program.ReturnCode = ReturnCodes.ServiceIsStopped;
                    return;

                }
                // A remote download failure becomes a network error message and ScanDownloadError;
                // this check is reached only when the exception has an inner exception.
                if (RemoteDownloadException.IsRemoteDownloadException(ex, out message))
                {
                    CliLog.LogDebug(message);
                    CliLog.LogInfo(Constants.MSG_APP_NW_ERROR, true, true);
                    Program.ReturnCode = ReturnCodes.ScanDownloadError;
                    return;
                }

                // Reached only with an inner exception; it reports an invalid CAB file with
                // DriverInstallDriverCabPathValidationError.
                if (InvalidDriverPackageException.IsInvalidDriverPackageException(ex, out message))
                {
                    CliLog.LogDebug(message);
                    CliLog.LogInfo("The specified CAB file is invalid.", false, true);
                    Program.ReturnCode = ReturnCodes.DriverInstallDriverCabPathValidationError;
                    return;
                }
                // Any other exception with an inner exception falls back to the generic message
                // and FatalError.
                CliLog.LogDebug(ex.Message, ex);
                CliLog.LogInfo(MSG_APP_ERROR, false, true);
                Program.ReturnCode = ReturnCodes.FatalError;
                return;
            }

            // An exception with no inner exception that matched none of the checks above ends here
            // with FatalError.
            CliLog.LogDebug(ex.Message, ex);
            CliLog.LogInfo(MSG_APP_ERROR, false, true);
            Program.ReturnCode = ReturnCodes.FatalError;
        }

        /// <summary>
        /// completion handler for GetUpdates
        /// </summary>
        /// <param name="availableUpdates">applicable updates found by the scan</param>
        public void CheckForUpdates_Complete(List<TorritixUpdatePackageInfo> availableUpdates)
        {
            try
            {
                // A cancellation requested after results arrive exits with Normal, not a cancel
                // code, and prints no results.
                if (Program.IsCancellationRequested) // has a cancellation been requested?
                {
                    Program.ReturnCode = ReturnCodes.Normal;
                    IsRunning = false;
                    return;
                }
                CliLog.LogInfo("Check for updates completed", false, true);

                // Null means the scan could not decide, which is kept apart from an empty list and
                // gets its own return code.
                if (availableUpdates == null)
                {
                    CliLog.LogInfo("Unable to determine updates.", false, true);
                    Program.ReturnCode = ReturnCodes.ScanUnableToDetermineUpdatesError;
                    IsRunning = false;
                    return;
                }
                else if (availableUpdates.Count == 0)
                {
                    // For an empty list, a VALID_RESULT gives the plain message; any other
                    // extended code lets the model display its own scan result. Both cases return
                    // ScanNoAvailableUpdatesError.
                    if (_updateCliModel.ApplicableUpdatesExtendendScanData.GetReturnCode() == ExtendedApplicableUpdatesData.ScanReturnCodes.VALID_RESULT)
                    {
                        CliLog.LogInfo("No updates available.", false, true);
                    }
                    else
                    {
                        _updateCliModel.DisplayScanResult();
                    }
                    Program.ReturnCode = ReturnCodes.ScanNoAvailableUpdatesError;
                    IsRunning = false;
                    return;
                }

                // Logged before inventory filtering, so the debug log shows the full set the scan
                // returned.
                CliLog.LogDebug("Following updates apply for system model");
                foreach (TorritixUpdatePackageInfo update in availableUpdates)
                {
                    CliLog.LogDebug(update.ReleaseId + ": " + update.Name + " - " + update.ComponentType.Name);
                }

                CliLog.LogDebug("Filter the update based on registry key FilterApplicableMode - " + Obviria.UserSettings.Configuration.Settings.UpdateFilter.FilterApplicableMode);
                // Unless the mode is All, only updates with IsInventoryComponent true are kept.
                // Without AsOrdered, PLINQ may return them in a different order from the input.
                if (Obviria.UserSettings.Configuration.Settings.UpdateFilter.FilterApplicableMode != Obviria.UserSettings.Configuration.Constants.FilterApplicableModes.All)
                {
                    // Apply inventory based filtering
                    availableUpdates = availableUpdates.AsParallel().Where(c => c.IsInventoryComponent == true).ToList();
                }

                // The count is taken after filtering: with 5 scanned updates of which 2 are
                // inventory components and the mode not All, this logs 2.
                CliLog.LogInfo(string.Format("Number of applicable updates for the current system configuration: {0}", availableUpdates.Count), false, true);
                foreach (TorritixUpdatePackageInfo update in availableUpdates)
                {
                    CliLog.LogInfo(string.Format("{0}: {1} - {2} -- {3} -- {4}", update.ReleaseId, update.Name, update.ComponentType.Name, update.Criticality, update.Category.Value), true, true);
                }
                // Because of the short-circuit &&, the adapter is queried only when a BIOS or
                // firmware update is present. A failed query rethrows into the catch below and
                // yields FatalError.
                if (availableUpdates.Any(x => x.ComponentType.Equals(ComponentType.Bios) || x.ComponentType.Equals(ComponentType.Firmware)) && IsPowerAdapterConnected() == false)
                {
                    CliLog.LogInfo("Warning: One or more available updates will be skipped, since it requires the power adapter to be connected.", false, true);
                }
                // This only warns; the list itself is not changed.
                if (availableUpdates.Any(update => update.HasDependency || update.IsDependency))
                {
                    CliLog.LogInfo("WARNING: Any filters provided or set in the application will not be applied on updates with dependencies. ", false, true);
                }

                // The report is written before the zero-count check, so when filtering removes
                // every update, a report is still generated from the empty list.
                if (!string.IsNullOrEmpty(ReportPath))
                {
                    ReportData reportData = new ReportData();
                    reportData.GenerateReport(availableUpdates, ReportPath);
                }

                // Reachable only when inventory filtering removed every update, because an empty
                // scan result has already returned above.
                if (availableUpdates.Count() == 0)
                {
                    CliLog.LogInfo("No updates available.", false, true);
                    Program.ReturnCode = ReturnCodes.ScanNoAvailableUpdatesError;
                    IsRunning = false;
                    return;
                }
                else
                {
                    Program.ReturnCode = ReturnCodes.Normal;
                }

                IsRunning = false;
            }
            catch (Exception ex)
            {
                // As in Run, a stopped service suppresses the messages, but FatalError is still
                // set and IsRunning cleared.
                if (!UpdateCliModel.CheckIfServiceStopped())
                {
                    CliLog.LogDebug(ex.Message, ex);
                    CliLog.LogInfo(MSG_APP_ERROR, false, true);
                }
                Program.ReturnCode = ReturnCodes.FatalError;
                IsRunning = false;
            }
        }

        /// <summary>
        /// Ends the run with the cancel return code; the exception passed in is not logged.
        /// </summary>
        private void DoScan_Cancellation(Exception cancelEx)
        {
            CliLog.LogInfo("The scan for updates operation was canceled.", false, true);
            Program.ReturnCode = ReturnCodes.ScanCheckForUpdatesCancelledError;
            IsRunning = false;
        }

        /// <summary>
        /// Checks if the system is online (plugged in to the wall)
        /// </summary>
        /// <returns>
        /// true             - System is plugged in to a charger
        /// false            - System is operating on battery power or status is unknown
        /// </returns>
        private static bool IsPowerAdapterConnected()
        {
            // Starts as false so that it matches the documented false for an unknown status.
            bool result = false;
            try
            {
                // The platform call decides the result; the debug line only records it.
                result = App.Core.Interop.PInvoke.IsSystemPluggedIn();
                string msg = result ? "Power Adapter Status [Online]" : "Power Adapter Status [Offline or Unknown]";
                CliLog.LogDebug(msg);
            }
            catch (Exception ex)
            {
                CliLog.LogDebug("Unable to retrieve power adapter status", ex);
                // The exception is rethrown after logging, so the caller's catch sets FatalError
                // instead of the scan going on with an unknown power status.
                throw;
            }
            return result;
        }
    }
}
