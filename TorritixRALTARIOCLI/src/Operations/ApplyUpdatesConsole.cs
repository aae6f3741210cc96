/*
 * Runs the command-line apply-updates operation: it asks the update service for applicable
 * updates, narrows and reports them, installs what remains, and turns the outcome into
 * Program.ReturnCode. Run starts the scan through UpdateCliModel.GetApplicableUpdates and then
 * polls IsRunning, while the model calls back into CheckForUpdates_Complete,
 * CheckForUpdates_Failed or DoApplyUpdate_Cancellation. CheckForUpdates_Complete filters the list
 * by inventory, power and BitLocker conditions, stores it in _availableUpdates and calls
 * ApplyUpdates, whose callbacks are ApplyUpdates_Completed, ApplyUpdates_Failed and the same
 * cancellation handler. The callbacks and the early exits set IsRunning to false, which is what
 * lets Run's wait loop end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Torritix.App.Core.Interop;
using Torritix.App.Core.Utilities;
using Torritix.Obviria.Configuration;
using Torritix.Obviria.FrameworkCore;
using Torritix.Obviria.Update;
using Torritix.RALTARIO.CLI.Log;
using Torritix.Obviria.UserSettings.Configuration;
using System.Threading;
using Torritix.RALTARIO.CLI.Utilities.NetworkShare.Exceptions;

namespace Torritix.RALTARIO.CLI.Operations
{
	/// <summary>
	/// Implements IConsoleProcess; one instance drives one scan-and-install pass, and its state
	/// lives in the fields below between the asynchronous callbacks.
	/// </summary>
	public class ApplyUpdatesConsole : IConsoleProcess
	{
		/// <summary>
		/// Generic message used by the failure handlers and the completion catch when no more
		/// specific cause is recognised.
		/// </summary>
		private const string MSG_APP_ERROR = "Apply updates action ended due to an unknown error..";
		/// <summary>
		/// Carries settings into the service calls; IsDefaultSourceLocation is set in the
		/// constructor, the rest are copied in right before the scan and again before the install.
		/// </summary>
		private UpdateCliModel _updateCliModel;
		/// <summary>
		/// Holds the final filtered list handed from CheckForUpdates_Complete to ApplyUpdates.
		/// </summary>
		private List<TorritixUpdatePackageInfo> _availableUpdates;

		private DateTime _lastSystemBootUpTime = DateTime.Now.ToUniversalTime();
		/// <summary>
		/// Used for the reboot-pending check before scanning and for the OOBE check when a scan
		/// fails.
		/// </summary>
		private ServiceStateMonitor _Monitor = StateMonitorFactory.GetInstance();
		/// <summary>
		/// Decides both whether BIOS updates are skipped while BitLocker is enabled and whether a
		/// failed BIOS update still asks for a reboot.
		/// </summary>
		private bool _autoSuspendBitlocker = true;
		/// <summary>
		/// The BIOS password blob and encryption key reach the model only at install time, not at
		/// scan time.
		/// </summary>
		private string _biosPasswordBlob = string.Empty;
		private string _encryptionKey = string.Empty;

		/// <summary>
		/// The success, failure and interruption counters are reset in ApplyUpdates_Completed
		/// before results are tallied, so they describe only the latest install.
		/// </summary>
		protected int _numberOfInstallProgress = 0;
		protected int _numberOfInstallSuccessful = 0;
		protected int _numberOfInstallFailed = 0;
		protected int _numberOfInstallUpdates = 0;
		protected int _numberOfUpdatesInterrupted = 0;
		/// <summary>
		/// The filter, catalog path, reboot consent and force flag wait here and are copied into
		/// the model later, not in the constructor.
		/// </summary>
		private Expression<Predicate<SoftwareComponentFilter>> _filter;
		private bool _rebootConsent;
		private Uri _catalogPath;
		private bool _forceUpdate;

		/// <summary>
		/// Set true by Run and false by whichever callback or early exit ends the operation; Run's
		/// wait loop watches it.
		/// </summary>
		public bool IsRunning { get; private set; }

		/// <summary>
		/// All arguments are optional, and a null filter or catalog path is passed on to the model
		/// as is. Only IsDefaultSourceLocation is written to the model here.
		/// </summary>
		public ApplyUpdatesConsole(Expression<Predicate<SoftwareComponentFilter>> filter = null, Uri catalogPath = null,
			bool rebootConsent = false, bool autoSuspendBitlocker = true,
			string biosPasswordBlob = "", string encryptionKey = "", bool? isDefaultSourceLocation = false, bool isForceUpdate = false)
		{
			IsRunning = false;
			_updateCliModel = new UpdateCliModel();
			_filter = filter;
			_catalogPath = catalogPath;
			_rebootConsent = rebootConsent;
			_autoSuspendBitlocker = autoSuspendBitlocker;
			_updateCliModel.IsDefaultSourceLocation = isDefaultSourceLocation;
			_biosPasswordBlob = biosPasswordBlob;
			_encryptionKey = encryptionKey;
			_forceUpdate = isForceUpdate;
		}

		/// <summary>
		/// Looks only at the first configured custom catalog path; any later entries do not change
		/// the result.
		/// </summary>
		public static bool IsCatalogRegistrySettingCustom
		{
			get
			{
				var customCatalogPath = Settings.General.CustomCatalogPaths.FirstOrDefault();
				// An empty list gives null, so this is false. The first entry equal to the
				// "$TORRITIX$" marker also counts as not custom.
				return (customCatalogPath != null && !customCatalogPath.Equals("$TORRITIX$"));
			}
		}

		public void Run()
		{
			// Set before the scan call so that a callback finishing quickly can set it back to
			// false; setting it afterwards could overwrite that and leave the loop waiting.
			IsRunning = true;
			Program.ShowWorkingIndicator();
			try
			{
				//Call which will scan and apply updates based on catalog,report and reboot conditions
				CheckForUpdates();

				// The scan and install complete through callbacks, so this thread only polls every
				// 1250 ms; there is no timeout, and the loop ends only once IsRunning is cleared.
				while (IsRunning)
				{
					Thread.Sleep(1250);
				}
			}
			catch (Exception ex)
			{
				CliLog.LogDebug("An exception has occurred.", ex);
				// An exception here reports FatalError; failures that arrive through the failure
				// callbacks get a more specific code instead.
				Program.ReturnCode = ReturnCodes.FatalError;
			}
		}
		/// <summary>
		/// Starts the asynchronous scan unless the service already waits for a reboot; an exception
		/// thrown while starting it is handled the same way as a failed scan.
		/// </summary>
		private void CheckForUpdates()
		{
			try
			{
				// With a reboot pending no scan is started and the operation ends at once with
				// RebootPendingError.
				if (ServiceStateMonitor.IsRebootNeeded(_Monitor.CurrentServiceState))
				{
					CliLog.LogInfo(Constants.MSG_SERVICE_IN_REBOOTREQUIRED_STATE, false);
					Program.ReturnCode = ReturnCodes.RebootPendingError;
					IsRunning = false;
				}
				else
				{
					Console.WriteLine();
					CliLog.LogInfo("Checking for updates...", false);
					// Options are copied here, so they reach the model just before the scan
					// request that uses them.
					_updateCliModel.CatalogPath = _catalogPath;
					_updateCliModel.Filter = _filter;
					_updateCliModel.RebootConsent = _rebootConsent;
					_updateCliModel.AutoSuspendBitLocker = _autoSuspendBitlocker;
					// This is a static setting on UpdateCliModel, so it applies to every model
					// instance in the process, not only this one.
					UpdateCliModel.CancelWaitsForService = true;
					// Returns once the request is made; the result comes back through one of the
					// three handlers passed here.
					_updateCliModel.GetApplicableUpdates(CheckForUpdates_Complete, CheckForUpdates_Failed, DoApplyUpdate_Cancellation);
				}
			}
			catch (Exception ex)
			{
				CheckForUpdates_Failed(ex);
			}
		}

		/// <summary>
		/// This method determines whether the power adapter is connected or not.
		/// NOTE: A false value can be returned even if the system is not running on battery.
		/// </summary>
		/// <returns>true if Power Adapter is connected/docked, false if not.</returns>
		private static bool IsPowerAdapterConnected()
		{
			bool isPowerAdapterConnected = false;
			try
			{
				isPowerAdapterConnected = PInvoke.IsSystemPluggedIn();
				CliLog.LogDebug((isPowerAdapterConnected ? "Power Adapter Status [Online]" : "Power Adapter Status [Offline or Unknown]"));
			}
			catch (Exception ex)
			{
				CliLog.LogDebug("Unable to retrieve power adapter status", ex);
				// Rethrows rather than returning false, so a failed status query aborts
				// CheckForUpdates_Complete through its catch and ApplyUpdates_Failed instead of
				// being treated as unplugged.
				throw;
			}
			return isPowerAdapterConnected;
		}

		/// <summary>
		/// Check if BitLocker is enabled.
		/// </summary>
		/// <returns>true if BitLocker is enabled, false if not.</returns>
		private static bool IsBitLockerEnabled()
		{
			bool bitlockerEnabled = false;
			try
			{
				bitlockerEnabled = BitLocker.IsBitLockerEnabled();
				CliLog.LogDebug(bitlockerEnabled ? "BitLocker is enabled" : "BitLocker is disabled");
			}
			catch (Exception ex)
			{
				CliLog.LogDebug("Unable to retrieve BitLocker status", ex);
				// As with the power check, a failed query propagates to the caller's catch instead
				// of being read as disabled.
				throw;
			}
			return bitlockerEnabled;
		}

		/// <summary>
		/// Check if BitLocker operation is In Progress.
		/// </summary>
		/// <returns>true if BitLocker is in progress, false if not.</returns>
		private static bool IsBitLockerOperationInProgress()
		{
			bool bitlockerOpInProgress = false;
			try
			{
				bitlockerOpInProgress = BitLocker.IsBitLockerOperationInProgress();
				CliLog.LogDebug(bitlockerOpInProgress ? "BitLocker operation is in progress" : "BitLocker is not in progress");
			}
			catch (Exception ex)
			{
				CliLog.LogDebug("Unable to retrieve BitLocker operation status", ex);
				// A failed query ends the scan-result handling through the caller's catch rather
				// than letting the BIOS update through.
				throw;
			}
			return bitlockerOpInProgress;
		}

		/// <summary>
		/// Maps a failed scan to a message and return code. The checks run in a fixed order and the
		/// first match wins: stopped service, busy service, cancellation, service initialisation,
		/// OOBE in progress, then the inner-exception cases, so a cancellation raised while the
		/// service is stopped still reports ServiceIsStopped.
		/// </summary>
		private void CheckForUpdates_Failed(Exception ex)
		{
			// Cleared first so that Run's wait loop ends whichever branch below is taken.
			IsRunning = false;
			CliLog.LogDebug(ex.Message, ex);

			string innerExceptionMsg = string.Empty;

			// The service state is checked before the exception is inspected, so a stopped service
			// maps to ServiceIsStopped whatever exception type arrived.
			if (UpdateCliModel.CheckIfServiceStopped())
			{
				CliLog.LogInfo(Constants.MSG_SERVICE_STOPPED_ERROR);
				Program.ReturnCode = ReturnCodes.ServiceIsStopped;
				return;
			}

			// Is this a service busy exception (entire service, not an inproc resource)?
			if (ServiceBusyException.IsServiceBusyException(ex, out innerExceptionMsg))
			{
				CliLog.LogDebug(innerExceptionMsg);
				CliLog.LogInfo(Constants.MSG_SERVICE_BUSY_ERROR);
				Program.ReturnCode = ReturnCodes.ServiceIsBusy;
				return;
			}

			if (ExceptionUtility.CheckExceptionType<OperationCanceledException>(ex, out innerExceptionMsg))
			{
				CliLog.LogDebug(innerExceptionMsg);
				CliLog.LogInfo("The apply updates operation was canceled.", false);
				Program.ReturnCode = ReturnCodes.ApplyUpdatesCancelledError;
			}
			else if (ServiceBlockedException.IsExceptionServiceInit(ex))
			{
				CliLog.LogInfo(Constants.MSG_SERVICE_STOPPED_ERROR);
				Program.ReturnCode = ReturnCodes.ServiceIsStopped;
			}
			else if (_Monitor.IsOOBEInProgress)
			{
				CliLog.LogInfo(Constants.MSG_SERVICE_OOBE_IN_PROGRESS);
				Program.ReturnCode = ReturnCodes.ServiceOOBEInProgress;
			}
			else if (ex.InnerException != null)
			{
				if (ExceptionUtility.CheckExceptionType<OperationCanceledException>(ex, out innerExceptionMsg))
				{
					CliLog.LogDebug(innerExceptionMsg);
					CliLog.LogInfo("The apply updates operation was canceled.", false);
					Program.ReturnCode = ReturnCodes.ApplyUpdatesCancelledError;
				}
				else if (ServiceBlockedException.IsExceptionServiceInit(ex))
				{
					CliLog.LogInfo(Constants.MSG_SERVICE_STOPPED_ERROR);
					Program.ReturnCode = ReturnCodes.ServiceIsStopped;
				}
				else if (RemoteDownloadException.IsRemoteDownloadException(ex, out innerExceptionMsg))
				{
					CliLog.LogDebug(innerExceptionMsg);
					CliLog.LogInfo(Constants.MSG_APP_NW_ERROR);
					Program.ReturnCode = ReturnCodes.ApplyDownloadError;
				}
				else if(ex.InnerException is CustomNetworkException ||
						 ex.InnerException.InnerException is CustomNetworkException)  // Handle both InvalidSource and NetworkShareConnectionFailed .Here CustomNetworkException is base class of both.
				{
					CliLog.LogInfo((ex.InnerException.InnerException ?? ex.InnerException).Message);
					Program.ReturnCode = ReturnCodes.FatalError;
				}
				else
				{
					CliLog.LogInfo(MSG_APP_ERROR);
					Program.ReturnCode = ReturnCodes.FatalError;
				}
				
			}
			else if (ex is CustomNetworkException)     // Handle both InvalidSource and NetworkShareConnectionFailed .Here CustomNetworkException is base class of both.
			{
				CliLog.LogInfo(ex.Message);
				Program.ReturnCode = ReturnCodes.FatalError;
			}
			else
			{
				CliLog.LogInfo(MSG_APP_ERROR);
				Program.ReturnCode = ReturnCodes.FatalError;
			}
		}

		/// <summary>
		/// Receives the scan result and narrows it in stages before installing, and after each
		/// stage CanContinueOperation ends the operation if nothing is left. For example, five
		/// inventory components, one of them BIOS, with the adapter unplugged go on as four, and
		/// the BIOS entry is listed as skipped.
		/// </summary>
		private void CheckForUpdates_Complete(List<TorritixUpdatePackageInfo> availableUpdates)
		{
			try
			{
				//added to handle cancellation of Get Refresh
				if (Program.IsCancellationRequested)
				{
					DoApplyUpdate_Cancellation(null);
					return;
				}

				//added null check on List rather than list count
				if (availableUpdates == null)
				{
					CliLog.LogInfo("Unable to determine updates.", false);
					Program.ReturnCode = ReturnCodes.ScanUnableToDetermineUpdatesError;
					IsRunning = false;
					return;
				}

				CliLog.LogDebug("Check for Updates complete.");

				//Need Not to check if only one component like Bios OR System Firmware OR Inventory is present and should be NOT be skipped
				var canContinueOperation = CanContinueOperation(availableUpdates);
				if (!canContinueOperation)
				{
					return;
				}

				//Extract Inventory component to a separate list which are NOT to be skipped
				availableUpdates = availableUpdates.AsParallel().Where(update => update.IsInventoryComponent).ToList();
				//Need Not to check if only one component like Bios OR System Firmware OR Inventory is present and should NOT be skipped
				canContinueOperation = CanContinueOperation(availableUpdates);
				if (!canContinueOperation)
				{
					return;
				}

				//BIOS and Firmware need to be skipped when true
				var packagesToSkip = new List<TorritixUpdatePackageInfo>();
				var updatespostFilterAppliedTemp = new List<TorritixUpdatePackageInfo>();


				// The adapter is queried only when a BIOS or firmware update is present, so a
				// failing query cannot affect scans without them.
				if (availableUpdates.Any(x => x.ComponentType.Equals(ComponentType.Bios) || x.ComponentType.Equals(ComponentType.Firmware)))
				{
					if (!IsPowerAdapterConnected())
					{
						CliLog.LogInfo("Warning: One or more available updates will be skipped, since it requires the power adapter to be connected.", false);

						//updatesSkipped will always be Firmware / Bios
						packagesToSkip = availableUpdates.FindAll(x => x.ComponentType.Equals(ComponentType.Bios) || x.ComponentType.Equals(ComponentType.Firmware));

						//Prepare List with other packages which are not to be skipped
						foreach (var update in availableUpdates)
						{
							if (update.ComponentType != ComponentType.Bios && update.ComponentType != ComponentType.Firmware)
							{
								updatespostFilterAppliedTemp.Add(update);
							}
						}

						//Report the other packages as SelectedUpdates
						availableUpdates = updatespostFilterAppliedTemp;
					}
				}

				//Need Not to check if only one component like Inventory is present
				canContinueOperation = CanContinueOperation(availableUpdates);
				if (!canContinueOperation)
				{
					return;
				}
				
				// Computed after the power filter, so BIOS updates already dropped for the adapter
				// do not trigger the BitLocker checks or the warning below.
				bool hasBiosUpdate = availableUpdates.Any(x => x.ComponentType.Equals(ComponentType.Bios));

				if (hasBiosUpdate)
				{
					bool skipBiosUpdates = false;

					// An in-progress BitLocker operation skips BIOS even with auto-suspend
					// enabled, and in that case the enabled check is not made.
					if (IsBitLockerOperationInProgress())
					{
						CliLog.LogInfo("Warning: The BIOS update will be skipped because a BitLocker operation (encryption or decryption) is in progress. Please wait for the BitLocker operation to complete or pause the BitLocker operation and re-run the command to install the BIOS update.", false);
						skipBiosUpdates = true;
					}
					else if (IsBitLockerEnabled() && !_autoSuspendBitlocker)
					{
						CliLog.LogInfo("Warning: The BIOS update will be skipped, because BitLocker is enabled. Set -autoSuspendBitLocker=enable and run again to install these updates.", false);
						skipBiosUpdates = true;
					}

					// Skipped BIOS entries are appended to any firmware and BIOS entries already
					// skipped for power, so one list reports both.
					if (skipBiosUpdates)
					{
						updatespostFilterAppliedTemp = new List<TorritixUpdatePackageInfo>();
						packagesToSkip.AddRange(availableUpdates.FindAll(x => x.ComponentType.Equals(ComponentType.Bios)));
						foreach (var update in availableUpdates)
						{
							if (update.ComponentType != ComponentType.Bios)
							{
								updatespostFilterAppliedTemp.Add(update);
							}
						}
						availableUpdates = updatespostFilterAppliedTemp;
					}
				}

				// Needed again in case a BIOS update was the last entry left.
				canContinueOperation = CanContinueOperation(availableUpdates);
				if (!canContinueOperation)
				{
					return;
				}

				//Inform User if BIOS selected and BitLocker is enabled
				if (hasBiosUpdate)
				{
					if (IsBitLockerEnabled() && _autoSuspendBitlocker)
					{
						CliLog.LogInfo("Warning: Because the BIOS update is selected and BitLocker is enabled on this system, BitLocker will be suspended temporarily at install time in order to apply the BIOS update. After the BIOS"
									   + " and other updates are applied, a system reboot is required to complete the BIOS update and re-enable BitLocker.", false);
					}
				}

				//Reporting the Skipped Updates
				if (packagesToSkip.Count > 0)
				{
					CliLog.LogInfo("The following packages will not be installed:", false);
					for (int index = 0; index < packagesToSkip.Count; index++)
					{
						CliLog.LogInfo(string.Format(
							"[{0}] {1}, {2}, {3}", index + 1,
							packagesToSkip[index].ReleaseId,
							packagesToSkip[index].Name,
							packagesToSkip[index].VendorVersion), false);
					}
				}

				//if any package has dependency display a message
				if (availableUpdates.Any(update => update.HasDependency || update.IsDependency))
				{
					CliLog.LogInfo("Warning: One or more updates may have a dependency on other updates."
						+ "Filters provided or set in the application will not be applied on updates with dependencies."
						+ " Multiple reboots and re-scans may be required for the system to be completely updated. "
						+ "Please check the return code to determine if additional scans are required.", false);
				}

				//Reporting the updateDownloads
				long downloadsize = 0;
				// Sizes are summed into a long; when the total is 0 the count is printed without a
				// size, e.g. three updates of 0 bytes each print only "3 updates were selected.".
				availableUpdates.ForEach(update => downloadsize += update.FileSize);
				if (downloadsize > 0)
				{
					CliLog.LogInfo(string.Format("{0} updates were selected. Download Size: {1}", availableUpdates.Count(), _updateCliModel.FormatBytes(downloadsize)),
						false);
				}
				else
				{
					CliLog.LogInfo(string.Format("{0} updates were selected.", availableUpdates.Count()), false);
				}
				for (int index = 0; index < availableUpdates.Count; index++)
				{
					CliLog.LogInfo(string.Format(
						"[{0}] {1}, {2}, {3}", index + 1,
						availableUpdates[index].ReleaseId,
						availableUpdates[index].Name,
						availableUpdates[index].VendorVersion), false);
				}

				if (availableUpdates.Count > 0)
				{
					// The peripheral warning appears only when BIOS or firmware updates survived
					// the filtering.
					if (availableUpdates.Any(update => update.ComponentType == ComponentType.Bios || update.ComponentType == ComponentType.Firmware))
					{
						//power requirement warning
						CliLog.LogInfo("Warning: The power adapter and any peripheral devices such as Torritix type-C docks must not be disconnected from the system while installing BIOS and/or firmware updates. Disconnecting such devices during installation may lead to system instability or unusable peripheral devices.", false);
					}

					// Stored in the field because ApplyUpdates takes no arguments and reads the
					// list from here.
					_availableUpdates = availableUpdates;

					//Proceed to ApplyUpdate
					ApplyUpdates();
				}
				else
				{
					Program.ReturnCode = ReturnCodes.ScanNoAvailableUpdatesError;
					IsRunning = false;
				}

			}
			catch (Exception ex)
			{
				// The inner message is logged here in addition to the full exception that
				// ApplyUpdates_Failed logs.
				if (ex.InnerException != null)
				{
					CliLog.LogDebug(ex.InnerException.Message);
				}
				// Errors in this stage, including failed power or BitLocker queries, are reported
				// through the install failure handler rather than CheckForUpdates_Failed.
				ApplyUpdates_Failed(ex);
			}
		}

		/// <summary>
		/// Returns true only for a non-empty list. On null or empty it sets the return code, clears
		/// IsRunning and returns false, so callers just return.
		/// </summary>
		private bool CanContinueOperation(List<TorritixUpdatePackageInfo> availableUpdates)
		{
			//added null check on List rather than list count
			if (availableUpdates == null)
			{
				CliLog.LogInfo("Unable to determine updates.", false);
				Program.ReturnCode = ReturnCodes.ScanUnableToDetermineUpdatesError;
				IsRunning = false;
				return false;
			}

			if (availableUpdates.Count == 0)
			{
				// An empty list reads as "No updates available." only when the extended scan data
				// reports a valid result; otherwise the model shows its own scan message. Both
				// cases end with ScanNoAvailableUpdatesError.
				if (_updateCliModel.ApplicableUpdatesExtendendScanData.GetReturnCode() ==
					ExtendedApplicableUpdatesData.ScanReturnCodes.VALID_RESULT)
				{
					CliLog.LogInfo("No updates available.", false);
				}
				else
				{
					// Handle other no catalog result cases with a different informational message
					_updateCliModel.DisplayScanResult();
				}
				Program.ReturnCode = ReturnCodes.ScanNoAvailableUpdatesError;
				IsRunning = false;
				return false;
			}
			return true;
		}

		/// <summary>
		/// Copies the install options, including the BIOS password blob, encryption key and force
		/// flag, into the model and starts the asynchronous install; a synchronous exception goes
		/// to the same failure handler as an asynchronous one.
		/// </summary>
		private void ApplyUpdates()
		{
			try
			{
				_updateCliModel.ApplicableUpdates = _availableUpdates;
				_updateCliModel.RebootConsent = _rebootConsent;
				_updateCliModel.BiosPasswordBlob = _biosPasswordBlob;
				_updateCliModel.EncryptionKey = _encryptionKey;
				_updateCliModel.ForceUpdate = _forceUpdate;
				_updateCliModel.ApplyUpdates(ApplyUpdates_Completed, ApplyUpdates_Failed, DoApplyUpdate_Cancellation);
			}
			catch (Exception ex)
			{
				if (ex.InnerException != null)
				{
					CliLog.LogDebug(ex.InnerException.Message);
				}
				ApplyUpdates_Failed(ex);
			}
		}

		/// <summary>
		/// Tallies the per-update results, prints grouped summaries and picks the return code.
		/// </summary>
		private void ApplyUpdates_Completed(ExtendedUpdatesApplyResult applyUpdatesResult)
		{

			try
			{
				// added to handle cancellation of apply updates complete
				if (Program.IsCancellationRequested)
				{
					Program.ReturnCode = ReturnCodes.Normal;
					IsRunning = false;
					return;
				}

				// added null check on List rather than list count
				if (applyUpdatesResult == null)
				{
					CliLog.LogInfo("Unable to retrieve the installation results.", false);
					Program.ReturnCode = ReturnCodes.ApplyUpdatesRetrieveInstallationResultsError;
					IsRunning = false;
					return;
				}

				bool isRestartRequired = false;
				bool isIncorrectBiosPassword = false;
				bool missingBIOSPassword = false;
				List<TorritixUpdatePackageInfo> successfulUpdateComponent;
				List<TorritixUpdatePackageInfo> failedUpdateComponent;
				List<TorritixUpdatePackageInfo> pendingUpdateComponents;
				List<TorritixUpdatePackageInfo> selfUpdateComponent;
				List<TorritixUpdatePackageInfo> interruptedUpdateComponents;
				List<ExtensibleUpdateComponentApplyResult> applyUpdatesResultsList;

				CliLog.LogInfo("Finished installing the updates.", false);

				_numberOfInstallSuccessful = 0;
				_numberOfInstallFailed = 0;
				_numberOfUpdatesInterrupted = 0;

				// The denominator in "X of Y update(s) successfully installed" comes from the
				// model's UpdatesToInstall, not from the length of the result list.
				_numberOfInstallUpdates = _updateCliModel.UpdatesToInstall.Count;

				successfulUpdateComponent = new List<TorritixUpdatePackageInfo>();
				failedUpdateComponent = new List<TorritixUpdatePackageInfo>();
				applyUpdatesResultsList = applyUpdatesResult.UpdateComponentApplyResultList;
				
				selfUpdateComponent = new List<TorritixUpdatePackageInfo>();
				pendingUpdateComponents = new List<TorritixUpdatePackageInfo>();
				interruptedUpdateComponents = new List<TorritixUpdatePackageInfo>();

				// Each result lands in at most one group. Succeeded and RequiresReboot both count
				// as successes; results judged failed by ApplyResultCodeUnit are counted and
				// checked for BIOS causes; the rest go to the pending, self-update or interrupted
				// list by code, and any other code is neither counted nor listed. E.g. one
				// Succeeded and one RequiresReboot result give 2 successes and isRestartRequired
				// true.
				applyUpdatesResultsList.ForEach(updateResult =>
				{
					if (updateResult.Code == ExtensibleApplyResultCode.Succeeded)
					{
						_numberOfInstallSuccessful++;
						successfulUpdateComponent.Add(updateResult.UpdateComponent);
					}
					else if (updateResult.Code == ExtensibleApplyResultCode.RequiresReboot)
					{
						isRestartRequired = true;
						_numberOfInstallSuccessful++;
						successfulUpdateComponent.Add(updateResult.UpdateComponent);
					}
					else
					{
						ApplyResultCodeUnit applyResultUnit = new ApplyResultCodeUnit(updateResult.Code);
						if (applyResultUnit.IsFailed)
						{
							_numberOfInstallFailed++;
							failedUpdateComponent.Add(updateResult.UpdateComponent);

							// A failed BIOS update with BitLocker enabled and auto-suspend on
							// still asks for a reboot. The BitLocker warning in CheckForUpdates_Complete
							// says a reboot re-enables BitLocker after it was suspended.
							if (DoesFailedBiosUpdateRequireAReboot(updateResult))
							{
								isRestartRequired = true;
							}
							else if (IsIncorrectPasswordFailedBiosUpdate(updateResult))
							{
								// Reached only when the reboot rule above did not match, so with
								// BitLocker enabled and auto-suspend on, an incorrect BIOS
								// password is not reported.
								isIncorrectBiosPassword = true;
							}
							else if (updateResult.Code == ExtensibleApplyResultCode.BIOSPasswordRequired)
							{
								// This code is checked without looking at the component type,
								// unlike the incorrect-password case.
								missingBIOSPassword = true;
							}
						}
						else if (updateResult.Code == ExtensibleApplyResultCode.Pending)
						{
							// If the operation was not successful due to a pending reboot, then
							// add the resource to the pending collection
							pendingUpdateComponents.Add(updateResult.UpdateComponent);
						}
						else if (updateResult.Code == ExtensibleApplyResultCode.PendingSelfUpdate)
						{
							selfUpdateComponent.Add(updateResult.UpdateComponent);
						}
						else if (updateResult.Code == ExtensibleApplyResultCode.ConferenceCallInProgress || updateResult.Code == ExtensibleApplyResultCode.WindowsUpdateInProgress)
						{
							// Interrupted updates have their own counter; they count as neither
							// success nor failure.
							_numberOfUpdatesInterrupted++;
							interruptedUpdateComponents.Add(updateResult.UpdateComponent);
						}
					}
				});

				if (_numberOfInstallSuccessful != 0)
				{
					CliLog.LogInfo(string.Format("{0} of {1} update(s) successfully installed.", _numberOfInstallSuccessful, _numberOfInstallUpdates), false);
				}

				if (failedUpdateComponent.Count > 0)
				{
					if (isIncorrectBiosPassword)
					{
						CliLog.LogInfo("BIOS Update failed due to incorrect BIOS Password. Please provide correct BIOS Password and retry.", false);
					}
					CliLog.LogInfo(string.Format("{0} update(s) failed to install.", _numberOfInstallFailed), false);
					if (missingBIOSPassword)
					{
						CliLog.LogInfo("BIOS Update failed as password is not configured. Please configure the BIOS password in settings and retry.", false);
					}

					for (int index = 0; index < failedUpdateComponent.Count; index++)
					{
						CliLog.LogInfo(string.Format(
							"[{0}] {1}, {2}, {3}", index + 1, 
							failedUpdateComponent[index].ReleaseId, 
							failedUpdateComponent[index].Name, 
							failedUpdateComponent[index].VendorVersion), false);
					}
				}

				// The restart wording depends on isRestartRequired, which a failed BIOS update can
				// set even if no other update asked for a reboot.
				if (_numberOfInstallSuccessful > 0)
				{
					if (isRestartRequired)
					{
						CliLog.LogInfo("The system has been updated and requires a reboot to complete the process.", false);
					}
					else
					{
						CliLog.LogInfo("The system has been updated.", false);
					}
				}

				if (selfUpdateComponent.Count > 0)
				{
					CliLog.LogInfo("Pending self-update installation will proceed after other updates are completed.", false);
					for (int index = 0; index < selfUpdateComponent.Count; index++)
					{
						CliLog.LogInfo(string.Format(
							"[{0}] {1}, {2}, {3}", index + 1,
							selfUpdateComponent[index].ReleaseId,
							selfUpdateComponent[index].Name,
							selfUpdateComponent[index].VendorVersion), false);
					}
				}

				if (pendingUpdateComponents.Count > 0)
				{
					CliLog.LogInfo("Pending installation for these updates, will get installed after a system reboot.", false);
					for (int index = 0; index < pendingUpdateComponents.Count; index++)
					{
						CliLog.LogInfo(string.Format(
							"[{0}] {1}, {2}, {3}", index + 1,
							pendingUpdateComponents[index].ReleaseId,
							pendingUpdateComponents[index].Name,
							pendingUpdateComponents[index].VendorVersion), false);
					}
				}

				if (interruptedUpdateComponents.Count > 0)
				{
					CliLog.LogInfo("Installation for these updates were interrupted, will get installed after UserActivity Completes.", false);
					for (int index = 0; index < interruptedUpdateComponents.Count; index++)
					{
						CliLog.LogInfo(string.Format(
							"[{0}] {1}, {2}, {3}", index + 1,
							interruptedUpdateComponents[index].ReleaseId,
							interruptedUpdateComponents[index].Name,
							interruptedUpdateComponents[index].VendorVersion), false);
					}
				}

				// A restart need sets RebootRequired whether or not consent was given; consent
				// only adds the notice and sets Program.CanDoReboot.
				if (isRestartRequired)
				{
					if (_rebootConsent)
					{
						CliLog.LogInfo("The system will automatically reboot to finish applying the updates.", false);
						Program.CanDoReboot = true;
					}

					Program.ReturnCode = ReturnCodes.RebootRequired;
				}
				else
				{

					// ApplyDownloadError needs all three: no success, at least one failure, and
					// any result with one of these codes; a mix of successes and failures, or
					// failures with other codes, ends as Normal.
					if (_numberOfInstallSuccessful == 0 && _numberOfInstallFailed > 0 &&
						applyUpdatesResultsList.Any(x => x.Code == ExtensibleApplyResultCode.BitLockerAndTpmInUse || x.Code == ExtensibleApplyResultCode.MissingDependency || x.Code == ExtensibleApplyResultCode.DownloadFailed))
					{
						Program.ReturnCode = ReturnCodes.ApplyDownloadError;
					}
					else
					{
						Program.ReturnCode = ReturnCodes.Normal;
					}
				}
				// Reached after each non-exception path above, so Run's loop can end.
				IsRunning = false;
			}
			catch (Exception ex)
			{
				//added to stop displaying "An unknown error has occurred while applying updates." if inprogress apply update gets cancelled
				if (!UpdateCliModel.CheckIfServiceStopped())
				{
					CliLog.LogDebug(ex.Message, ex);
					CliLog.LogInfo(MSG_APP_ERROR, false);
				}
				Program.ReturnCode = ReturnCodes.FatalError;
				IsRunning = false;
			}
		}

		/// <summary>
		/// Maps an install failure, or an exception from the scan-result stage, to a message and
		/// code. It uses the same first-match order as CheckForUpdates_Failed but has no OOBE or
		/// network-share branches, so those cases fall through to MSG_APP_ERROR and FatalError.
		/// </summary>
		private void ApplyUpdates_Failed(Exception ex)
		{
			// Cleared first so Run returns whichever branch is taken.
			IsRunning = false;
			CliLog.LogDebug(ex.Message, ex);

			string innerExceptionMsg = string.Empty;

			if (UpdateCliModel.CheckIfServiceStopped())
			{
				CliLog.LogInfo(Constants.MSG_SERVICE_STOPPED_ERROR);
				Program.ReturnCode = ReturnCodes.ServiceIsStopped;
				return;
			}

			// Is this a service busy exception (entire service, not an inproc resource)?
			if (ServiceBusyException.IsServiceBusyException(ex, out innerExceptionMsg))
			{
				CliLog.LogDebug(innerExceptionMsg);
				CliLog.LogInfo(Constants.MSG_SERVICE_BUSY_ERROR);
				Program.ReturnCode = ReturnCodes.ServiceIsBusy;
				return;
			}

			if (ExceptionUtility.CheckExceptionType<OperationCanceledException>(ex, out innerExceptionMsg))
			{
				CliLog.LogDebug(innerExceptionMsg);
				CliLog.LogInfo("The apply updates operation was canceled.", false);
				Program.ReturnCode = ReturnCodes.ApplyUpdatesCancelledError;
			}
			else if (ServiceBlockedException.IsExceptionServiceInit(ex))
			{
				CliLog.LogInfo(Constants.MSG_SERVICE_STOPPED_ERROR);
				Program.ReturnCode = ReturnCodes.ServiceIsStopped;
			}
			else if (ex.InnerException != null)
			{
				if (ExceptionUtility.CheckExceptionType<OperationCanceledException>(ex, out innerExceptionMsg))
				{
					CliLog.LogDebug(innerExceptionMsg);
					CliLog.LogInfo("The apply updates operation was canceled.", false);
					Program.ReturnCode = ReturnCodes.ApplyUpdatesCancelledError;
				}
				else if (ServiceBlockedException.IsExceptionServiceInit(ex))
				{
					CliLog.LogInfo(Constants.MSG_SERVICE_STOPPED_ERROR);
					Program.ReturnCode = ReturnCodes.ServiceIsStopped;
				}
				else if (RemoteDownloadException.IsRemoteDownloadException(ex, out innerExceptionMsg))
				{
					CliLog.LogDebug(innerExceptionMsg);
					CliLog.LogInfo(Constants.MSG_APP_NW_ERROR);
					Program.ReturnCode = ReturnCodes.ApplyDownloadError;
				}
				else
				{
					CliLog.LogInfo(MSG_APP_ERROR);
					Program.ReturnCode = ReturnCodes.FatalError;
				}
			}
			else
			{
				CliLog.LogInfo(MSG_APP_ERROR);
				Program.ReturnCode = ReturnCodes.FatalError;
			}
		}

		/// <summary>
		/// Used as the cancellation callback for both the scan and the install, and called directly
		/// with null from CheckForUpdates_Complete; it does not read its argument.
		/// </summary>
		private void DoApplyUpdate_Cancellation(Exception cancelEx)
		{
			// Should be here because the user has explicitly requested a cancellation
			// Nothing left to do but shutdown
			CliLog.LogInfo("The apply updates operation was canceled.", false);
			Program.ReturnCode = ReturnCodes.ApplyUpdatesCancelledError;
			IsRunning = false;
		}

		/// <summary>
		/// True only for a BIOS component while BitLocker is enabled and auto-suspend is on;
		/// BitLocker status is queried again for each failed BIOS result, and a failing query
		/// throws into ApplyUpdates_Completed's catch.
		/// </summary>
		private bool DoesFailedBiosUpdateRequireAReboot(ExtensibleUpdateComponentApplyResult updateResult)
		{
			if (updateResult.UpdateComponent.ComponentType == ComponentType.Bios)
			{
				bool bitlockerEnabled = IsBitLockerEnabled();
				if (bitlockerEnabled && _autoSuspendBitlocker)
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// True only when the component is BIOS and the code is IncorrectBIOSPassword; the same
		/// code on another component type returns false.
		/// </summary>
		private bool IsIncorrectPasswordFailedBiosUpdate(ExtensibleUpdateComponentApplyResult updateResult)
		{
			if (updateResult.UpdateComponent.ComponentType == ComponentType.Bios)
			{
				if (updateResult.Code == ExtensibleApplyResultCode.IncorrectBIOSPassword)
				{
					return true;
				}
			}

			return false;
		}
	}
}
