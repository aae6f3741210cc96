/*
 * Runs a driver restore from the command line and turns its outcome into a process return code.
 * Run marks the operation as running and calls DoDriverRestore, which passes three callbacks
 * (complete, failed, cancellation) to UpdateCliModel.DriverRestore. Run then polls IsRunning until
 * one of them clears it. Each callback logs a message and sets Program.ReturnCode. The complete
 * callback also tallies per-driver results and may turn off the Advanced Driver Restore setting
 * and allow a reboot. If the service state already shows a pending reboot, the restore is never
 * started.
 */
using Torritix.Obviria.Configuration;
using Torritix.Obviria.FrameworkCore;
using Torritix.Obviria.Update;
using Torritix.Obviria.UserSettings.Configuration;
using Torritix.RALTARIO.CLI.Log;
using System;
using System.Linq;

namespace Torritix.RALTARIO.CLI.Operations
{
    /// <summary>
    /// Controls the console-base driver install operation.
    /// </summary>
    public class DriverInstallConsole : IConsoleProcess
    {
        #region Private constants

        /// <summary>
        /// Default user-facing text for failures not matched by a specific check in
        /// DoDriverRestore_Failed. DoDriverRestore_Complete also prints it when an exception occurs
        /// while the service is stopped.
        /// </summary>
        private const string MSG_APP_ERROR = "Advanced Driver Restore action ended due to an unknown error.";

        #endregion

        #region Private class fields

        /// <summary>
        /// Created once per instance in the constructor; the cab path and reboot consent are copied
        /// onto it just before DriverRestore is called.
        /// </summary>
        private UpdateCliModel _updateCliModel;
        /// <summary>
        /// These three counters are reset and filled in DoDriverRestore_Complete; successful plus
        /// failed always equals the total driver count.
        /// </summary>
        protected int _numberOfInstallSuccessful;
        protected int _numberOfInstallFailed;
        protected int _numberOfInstallDrivers;
        /// <summary>
        /// Copied into the model and combined with the reboot-required result to decide
        /// Program.CanDoReboot.
        /// </summary>
        private bool _rebootConsent;
        private Uri _cabPath;
        private DateTime _lastSystemBootUpTime = DateTime.Now.ToUniversalTime();
        private DateTime _lastSystemReboot = DateTime.Now.ToUniversalTime();

        /// <summary>
        /// The state monitor instance.
        /// </summary>
        private ServiceStateMonitor _Monitor = StateMonitorFactory.GetInstance();

        #endregion

        #region IConsoleProcess

        /// <summary>
        /// Set true at the start of Run and cleared by every ending path: the pending-reboot branch
        /// and all three callbacks.
        /// </summary>
        public bool IsRunning { get; private set; }

        #endregion

        /// <summary>
        /// Both parameters are optional; a null cab path is passed through to the model unchanged.
        /// </summary>
        public DriverInstallConsole(Uri systemDriverCabPath = null, bool rebootConsent = false)
        {
            this.IsRunning = false;
            this._updateCliModel = new UpdateCliModel();
            this._cabPath = systemDriverCabPath;
            this._rebootConsent = rebootConsent;
        }

        /// <summary>
        /// Blocks the caller until IsRunning is cleared.
        /// </summary>
        public void Run()
        {
            this.IsRunning = true;
            Program.ShowWorkingIndicator();

            try
            {
                // DoDriverRestore routes its own exceptions to DoDriverRestore_Failed, so results
                // reach this method only through IsRunning and Program.ReturnCode.
                this.DoDriverRestore();

                // If DriverRestore returns before a callback has fired, this loop keeps Run
                // waiting, checking every 1250 ms.
                while (this.IsRunning)
                {
                    System.Threading.Thread.Sleep(1250);
                }
            }
            catch (Exception ex)
            {
                CliLog.LogDebug("An exception has occurred.", ex);
                Program.ReturnCode = ReturnCodes.FatalError;
            }
        }

        #region Private

        private void DoDriverRestore()
        {
            try
            {
                // Pre-ADR: Does system need to be restarted first before calling ADR. Per specification, user can still run CLI but it will end right away.
                if (ServiceStateMonitor.IsRebootNeeded(this._Monitor.CurrentServiceState))
                {
                    // The restore is skipped entirely; clearing IsRunning lets Run's wait loop
                    // exit on its first check.
                    CliLog.LogInfo(Constants.MSG_SERVICE_IN_REBOOTREQUIRED_STATE, false, true);
                    Program.ReturnCode = ReturnCodes.RebootPendingError;
                    
                    this.IsRunning = false;
                }
                else
                {
                    CliLog.LogInfo("Advanced Driver Restore operation started...", false, true);                  
                    // Assigned immediately before the call so DriverRestore sees the values given
                    // to the constructor.
                    _updateCliModel.SystemDriverCabPath = this._cabPath;
                    _updateCliModel.RebootConsent = this._rebootConsent;
                                      
                    //[Adding for cancel ADR operation notification]:
                    UpdateCliModel.CancelWaitsForService = true;
                    // Whichever delegate the model invokes is responsible for ending the
                    // operation; all three clear IsRunning.
                    this._updateCliModel.DriverRestore(new ADRComplete(this.DoDriverRestore_Complete), new FatalError(this.DoDriverRestore_Failed), new ADRCancellation(this.DoDriverRestore_Cancellation));
                }
            }
            catch (Exception ex)
            {
                //Failure Handling
                this.DoDriverRestore_Failed(ex);
            }
        }
        /// <summary>
        /// Classifies the exception in a fixed order and stops at the first match, so earlier
        /// checks take precedence over later ones.
        /// </summary>
        private void DoDriverRestore_Failed(Exception ex)
        {
            string returnMessage = string.Empty;
            // Cleared before any classification so Run stops waiting no matter which branch
            // returns.
            this.IsRunning = false;
            CliLog.LogDebug(ex.Message, ex);
            
            // Checked before the exception type, so a stopped service yields ServiceIsStopped even
            // for a busy or cancellation exception.
            if (UpdateCliModel.CheckIfServiceStopped())
            {
                CliLog.LogInfo(Constants.MSG_SERVICE_STOPPED_ERROR, true, true);
                Program.ReturnCode = ReturnCodes.ServiceIsStopped;
                return;
            }
            
            if (ServiceBusyException.IsServiceBusyException(ex, out returnMessage))
            {
                CliLog.LogDebug(returnMessage, null);
                CliLog.LogInfo(Constants.MSG_SERVICE_BUSY_ERROR, true, true);
                Program.ReturnCode = ReturnCodes.ServiceIsBusy;
                return;
            }
            
            // Cancellation.
            if (ExceptionUtility.CheckExceptionType<OperationCanceledException>(ex, out returnMessage))
            {
                CliLog.LogDebug(returnMessage, null);
                CliLog.LogInfo("The driver install operation was canceled.", false, true);
                Program.ReturnCode = ReturnCodes.DriverInstallCancelledError;
                return;
            }
            
            // Service is stopped before processing ADR.
            if (ServiceBlockedException.IsExceptionServiceInit(ex))
            {
                CliLog.LogInfo(Constants.MSG_SERVICE_STOPPED_ERROR, true, true);
                Program.ReturnCode = ReturnCodes.ServiceIsStopped;
                return;
            }

            // Out of Box Experience (OOBE) mode is ongoing.
            if (this._Monitor.IsOOBEInProgress)
            {
                // This check reads monitor state rather than the exception, so it catches any
                // exception type that arrives while OOBE is reported as in progress.
                CliLog.LogInfo(Constants.MSG_SERVICE_OOBE_IN_PROGRESS, true, true);
                Program.ReturnCode = ReturnCodes.ServiceOOBEInProgress;
                return;
            }

            // The download and invalid-cab checks below are reached only when the exception wraps
            // an inner exception.
            if (ex.InnerException != null)
            {
                // Cancellation.
                if (ExceptionUtility.CheckExceptionType<OperationCanceledException>(ex, out returnMessage))
                {
                    CliLog.LogDebug(returnMessage, null);
                    CliLog.LogInfo("The driver install operation was canceled.", false, true);
                    Program.ReturnCode = ReturnCodes.DriverInstallCancelledError;
                    return;
                }

                // Service is stopped before processing ADR.
                if (ServiceBlockedException.IsExceptionServiceInit(ex))
                {
                    CliLog.LogInfo(Constants.MSG_SERVICE_STOPPED_ERROR, true, true);
                    Program.ReturnCode = ReturnCodes.ServiceIsStopped;
                    return;
                }
                
                // Driver package download failed.
                if (RemoteDownloadException.IsRemoteDownloadException(ex, out returnMessage))
                {
                    CliLog.LogDebug(returnMessage, null);
                    CliLog.LogInfo(Constants.MSG_APP_NW_ERROR, true, true);
                    Program.ReturnCode = ReturnCodes.DriverInstallDownloadError;
                    return;
                }
                
                // Installation failed due to invalid driver cab.
                if (InvalidDriverPackageException.IsInvalidDriverPackageException(ex, out returnMessage))
                {
                    CliLog.LogDebug(returnMessage, null);
                    CliLog.LogInfo("The specified CAB file is invalid.", false, true);
                    // An invalid package is reported with the cab-path validation code rather than
                    // a general install failure.
                    Program.ReturnCode = ReturnCodes.DriverInstallDriverCabPathValidationError;
                    return;
                }

                // Default for inner exception is MSG_APP_ERROR.
                CliLog.LogDebug(ex.Message, ex);
                // An inner exception that matches none of the checks above is a fatal error.
                CliLog.LogInfo(MSG_APP_ERROR, false, true);
                Program.ReturnCode = ReturnCodes.FatalError;
                return;
            }
            
            // Default is MSG_APP_ERROR.
            CliLog.LogDebug(ex.Message, ex);
            // Reached when there is no inner exception and no earlier check matched.
            CliLog.LogInfo(MSG_APP_ERROR, false, true);
            Program.ReturnCode = ReturnCodes.FatalError;
        }

        /// <summary>
        /// Turns the restore result into a summary and return code; every path, including the
        /// catch, clears IsRunning.
        /// </summary>
        private void DoDriverRestore_Complete(DriverRestoreApplyResult driverRestoreResult)
        {
            try
            {
                // A cancellation requested by the program takes precedence over the results: the
                // exit code is Normal and no counts are printed.
                if (Program.IsCancellationRequested)
                {
                    Program.ReturnCode = ReturnCodes.Normal;
                    this.IsRunning = false;
                    return;
                }

                // Covers both a null result and a result with a null driver list.
                if (driverRestoreResult?.UpdatedDriverList == null)
                {
                    CliLog.LogInfo("Unable to retrieve the installation results.", false, true);
                    Program.ReturnCode = ReturnCodes.DriverInstallRetrieveInstallationResultsError;
                    this.IsRunning = false;
                    return;
                }

                this._numberOfInstallSuccessful = 0;
                this._numberOfInstallFailed = 0;
                this._numberOfInstallDrivers = driverRestoreResult.UpdatedDriverList.Count();
        
                foreach (var driver in driverRestoreResult.UpdatedDriverList)
                {
                    // For example, three drivers flagged completed, installed and neither give 2
                    // successful and 1 failed, logged as "2 of 3 successfully installed. 1 updates
                    // failed to install."
                    if (driver.IsCompleted || driver.IsInstalled)
                    {
                        this._numberOfInstallSuccessful += 1;
                    }
                    else
                    {
                        this._numberOfInstallFailed += 1;
                    }
                }               
                
                // The summary is printed only when something succeeded; an empty list gives 0 of 0
                // and goes straight to the failure branch.
                if(this._numberOfInstallSuccessful != 0)
                {
                    CliLog.LogInfo(String.Format("{0} of {1} successfully installed. {2} updates failed to install.", _numberOfInstallSuccessful, _numberOfInstallDrivers, _numberOfInstallFailed), false, true);
                }
                
                // The counters never go negative, so this matches the check above; at least one
                // success counts as an overall success.
                if (this._numberOfInstallSuccessful > 0)
                {
                    // Close the ADR blue box.
                    Settings.AdvancedDriverRestore.IsAdvancedDriverRestoreEnabled = false;
                    // Called right after the setting is changed.
                    Settings.PersistDirtyViewItems();
                    CliLog.LogDebug("Advanced Driver Restore feature has been disabled.", null);

                    // Check if any of the drivers being installed requires a reboot.
                    bool isRebootRequired = driverRestoreResult.UpdatedDriverList.Any(x => x.IsRebootRequired);

                    // A reboot is flagged if any driver in the list requires one, including
                    // drivers that failed.
                    CliLog.LogInfo((isRebootRequired ? "Install Success: Reboot required." : "Install Success."), false, true);
                    Program.ReturnCode = isRebootRequired ? ReturnCodes.RebootRequired : ReturnCodes.Normal;
                    // Reboot is allowed only with both a reboot-required result and user consent;
                    // without consent the exit code is still RebootRequired but CanDoReboot stays
                    // false.
                    Program.CanDoReboot = isRebootRequired && this._rebootConsent;
                }
                else
                {
                    CliLog.LogInfo("Advanced Driver Restore process has failed driver installation.", false, true);
                    Program.ReturnCode = ReturnCodes.DriverInstallFailInstallationError;
                }

                this.IsRunning = false;                
            }
            catch(Exception ex)
            {
                // Need to ensure output is displayed as the exception could have been thrown due to
                // service being stopped so the top level handler may not execute.
                if (UpdateCliModel.CheckIfServiceStopped())
                {
                    // Details are printed only when the service is stopped; in every case the
                    // return code becomes FatalError.
                    CliLog.LogDebug(ex.Message, ex);
                    CliLog.LogInfo(MSG_APP_ERROR, false, true);
                }

                Program.ReturnCode = ReturnCodes.FatalError;
                this.IsRunning = false;
            }
        }
        
        /// <summary>
        /// Handles Cancellation event from ADR method in duo to ADR Cancellation Notification. 
        /// Instead of proceeding with Fetching and Installing drivers, this simply exits 
        /// the process and returns cancellation return code.
        /// </summary>
        private void DoDriverRestore_Cancellation(Exception cancelEx)
        {
            // Uses the same message and return code as the cancellation branch in
            // DoDriverRestore_Failed.
            CliLog.LogInfo("The driver install operation was canceled.", false, true);
            Program.ReturnCode = ReturnCodes.DriverInstallCancelledError;
            this.IsRunning = false;
        }
        #endregion
    }
}
