/*
 * Runs three long update-service operations from the command line: a scan for applicable updates,
 * a download and install of a chosen subset, and a driver restore from a cab. Each operation
 * starts on a background task and reports back through the complete, error and cancellation
 * callbacks its caller supplies. Each also has an in-progress flag, so a second start while one is
 * running is dropped, and the task's finally block clears that flag and the callbacks. Progress
 * reports from the service become console log lines under one shared lock, deduplicated against
 * the last stage, item or byte count seen. An install needs a finished scan first, because its
 * list is built by matching the caller-set ApplicableUpdates against the scan's results by
 * identifier. Static members handle Ctrl+C: they ask the user to confirm, then either let the
 * process end or ask the service to cancel while the CLI keeps running.
 */
using Torritix.Obviria.Configuration;
using Torritix.Obviria.ServiceShell.Configuration;
using Torritix.Obviria.Update;
using Torritix.Obviria.UpdateClient;
using Torritix.RALTARIO.CLI.Log;
using Torritix.App.Core.ServiceAccessor;
using Torritix.GUI.Core.Extensions;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;

namespace Torritix.RALTARIO.CLI.Operations
{
        /// <summary>
        /// Raltario core action
        /// </summary>
        public class UpdateCliModel
        {
                /// <summary>
                /// Sentinel for _previousDownloadedBytes meaning no download line has been logged
                /// yet in the current sequence. The progress methods compare against it to pass
                /// true as CliLog's third argument on the first line, and reset to it whenever a
                /// new download sequence begins.
                /// </summary>
                const long DOWNLOAD_NOT_STARTED = -1;

                /// <summary>
                /// Accepted answers to the cancel prompt in GetUserConfirmsCancel. They are
                /// compared with InvariantCultureIgnoreCase, so "YES" or "No" also match; any other
                /// text makes the prompt repeat.
                /// </summary>
                const string YES = "yes";
                const string NO = "no";

                /// <summary>
                /// gets the Application info
                /// </summary>
                ApplicationInfo ApplicationInfo
                {
                        // Fetched anew on every read rather than cached; each instance service
                        // call below builds its InstanceHandler from this value.
                        get { return ClientApplicationInfo.GetRALTARIOAppInfo(); }
                }

                /// <summary>
                /// get or set the updated apply list
                /// </summary>
                public List<TorritixUpdatePackageInfo> UpdatesToInstall { get; set; }

                /// <summary>
                /// get or set the filter based on component type
                /// </summary>
                public Expression<Predicate<SoftwareComponentFilter>> Filter { get; set; }

                /// <summary>
                /// get or set the reboot consent value
                /// </summary>
                public bool RebootConsent { get; set; }

                /// <summary>
                /// Gets or sets the catalog path.
                /// </summary>
                /// <value>
                /// The catalog path.
                /// </value>
                public Uri CatalogPath { get; set; }
                /// <summary>
                /// The copied cab from the service to the local path
                /// </summary>
                public Uri SystemDriverCabPath { get; set; }
                /// <summary>
                /// Gets or sets the applicable Updates.
                /// </summary>
                /// <value>
                /// The applicable Updates.
                /// </value>
                public List<TorritixUpdatePackageInfo> ApplicableUpdates { get; set; }

                /// <summary>
                /// updates from service which are identical to cli's acquired list
                /// </summary>
                List<TorritixUpdatePackageInfo> UpdatesFromService { get; set; }

                /// <summary>
                /// Gets or sets indicator for Auto Suspend Bitlocker.
                /// </summary>
                /// <value>
                /// <c>true</c> if [Auto Suspend Bitlocker]; otherwise, <c>false</c>.
                /// </value>
                public bool AutoSuspendBitLocker { get; set; }

                /// <summary>
                /// Gets or sets the BIOS password blob.
                /// </summary>
                /// <value>
                /// The BIOS password blob.
                /// </value>
                public string BiosPasswordBlob { get; set; }

                /// <summary>
                /// Gets or sets the encryption key (salt).
                /// </summary>
                /// <value>
                /// The encryption key to decrypt BIOS password blob.
                /// </value>
                public string EncryptionKey { get; set; }

                /// <summary>
                /// Gets or sets the custom location value status.
                /// </summary>
                /// <value>
                /// The custom location value status.
                /// </value>
                public bool? IsDefaultSourceLocation { get; set; }

                /// <summary>
                /// Flag that indicates whether cancellation is handled when wait for service to cancel current operation
                /// </summary>
                internal static bool CancelWaitsForService { get; set; }
                DateTime _logDelayTime = DateTime.Now;
                /// <summary>
                /// Static, so one lock is shared by every instance and all three operations.
                /// Progress&lt;T&gt; created without a synchronization context raises
                /// ProgressChanged on thread-pool threads. Without this lock, two reports could
                /// interleave their console lines and race on the captured ref locals and on
                /// _previousDownloadedBytes.
                /// </summary>
                static readonly object progressLock = new object();

                /// <summary>
                /// Scan summary data which contains the flags and downloaded cab
                /// </summary>
                public ExtendedApplicableUpdatesData ApplicableUpdatesExtendendScanData { get; set; }

                /// <summary>
                /// get or set the flag Force Update value
                /// </summary>
                public bool ForceUpdate { get; set; }

                /// <summary>
                /// One busy flag per operation kind. A scan, an install and a driver restore are
                /// each limited to one at a time, but the flags are independent, so the three kinds
                /// do not block each other.
                /// </summary>
                bool _isGetUpdatesInProgress;
                bool _isApplyUpdatesInProgress;
                bool _isADRInProgress;
                /// <summary>
                /// Callbacks passed to the public start methods are kept in fields because the
                /// background task, not the caller, invokes them. Each task's finally block sets
                /// its own callbacks back to null.
                /// </summary>
                GetUpdatesComplete _getUpdatesCompleteCallback;
                ApplyUpdatesComplete _applyUpdatesCompleteCallback;
                ADRComplete _adrCompleteCallback;
                FatalError _getUpdatesErrorCallback;
                FatalError _applyUpdatesErrorCallback;
                FatalError _adrErrorCallback;
                /// <summary>
                /// Each is invoked instead of the error callback when its operation ends with
                /// UpdateOperationCancellationException, either directly or as the inner exception
                /// of an AggregateException.
                /// </summary>
                ADRCancellation _adrCancellation;
                GetUpdatesCancellation _getUpdatesCancellation;
                ApplyUpdatesCancellation _applyUpdatesCancellation;
                /// <summary>
                /// Initializes a new instance of the <see cref="UpdateCliModel"/> class.
                /// </summary>
                public UpdateCliModel()
                {
                        // Puts the flags and callbacks into their idle state before any operation
                        // can start.
                        Init();
                }

                /// <summary>
                /// Clears the three busy flags and the complete and error callbacks. The
                /// cancellation callbacks are left as they are; each task's finally clears them.
                /// </summary>
                public void Init(bool initSetttings = true)
                {
                        _isGetUpdatesInProgress = false;
                        _isApplyUpdatesInProgress = false;
                        _isADRInProgress = false;
                        _getUpdatesCompleteCallback = null;
                        _applyUpdatesCompleteCallback = null;
                        _adrCompleteCallback = null;
                        _getUpdatesErrorCallback = null;
                        _applyUpdatesErrorCallback = null;
                        _adrErrorCallback = null;
                }

                /// <summary>
                /// Gets the applicable Updates.
                /// </summary>
                public void GetApplicableUpdates(GetUpdatesComplete getUpdatesCompleteCallback, FatalError errorCallback = null, GetUpdatesCancellation cancellation = null)
                {
                        // A call made while a scan is still running is dropped: nothing is queued,
                        // and none of the new callbacks is ever invoked.
                        if (_isGetUpdatesInProgress)
                        {
                                CliLog.LogDebug("Scan Updates operation already started.");
                                return; // Only one getUpdates operation at a time.
                        }

                        // Set before the task starts, so a second call made meanwhile is rejected.
                        _isGetUpdatesInProgress = true;
                        // Stored before the task starts so the task sees them. A rejected later
                        // call cannot overwrite them, because it returns above before reaching
                        // this point.
                        _getUpdatesCompleteCallback = getUpdatesCompleteCallback;
                        _getUpdatesErrorCallback = errorCallback;
                        _getUpdatesCancellation = cancellation;
                        // The returned task is not kept and this method returns at once. Results
                        // arrive only through the stored callbacks, which run on a background
                        // thread.
                        Task.Factory.StartNew(() => GetApplicableUpdatesTask());
                }

                /// <summary>
                /// Asks the service for applicable updates using Filter, CatalogPath and
                /// scanParameters, and stores the full scan result along with its PdkUpdates list.
                /// It then hands the outcome to the complete, cancellation or error callback.
                /// </summary>
                async Task GetApplicableUpdatesTask()
                {
                        // The token source exists only for this call and nothing in this method
                        // cancels it. The Ctrl+C path in this class cancels through
                        // CancelOperation on the service instead.
                        using (CancellationTokenSource tokenSource = new CancellationTokenSource())
                        {
                                Progress<OperationProgress> determineUpdateProgress = new Progress<OperationProgress>();

                                try
                                {
                                        // Scan options sent to the service; the dictionary stays
                                        // empty unless IsDefaultSourceLocation has a value.
                                        Dictionary<string, object> scanParameters = new Dictionary<string, object>();
                                        // These locals are captured by the handler closure and
                                        // passed by ref, so values written while handling one
                                        // progress report are the ones the next report sees.
                                        ProgressStage previousStage = ProgressStage.NotStarted;
                                        string previousProgress = string.Empty;
                                        // A null IsDefaultSourceLocation means no choice was made,
                                        // so the key is left out rather than sent with a null
                                        // value.
                                        if (IsDefaultSourceLocation.HasValue)
                                                scanParameters.Add(Torritix.Obviria.Update.ExtendedParameters.DEFAULT_SOURCELOCATION, IsDefaultSourceLocation);
                                        determineUpdateProgress.ProgressChanged += (object sender, OperationProgress status) =>
                                        {
                                                lock (progressLock)
                                                {
                                                        ChangeGetUpdatesConsoleProgress(status, ref previousStage, ref previousProgress);
                                                }
                                        };

                                        // The lambda blocks on .Result inside ExecuteClientTask,
                                        // so a fault or cancellation from the service call
                                        // surfaces wrapped in an AggregateException; that is why a
                                        // catch below inspects InnerException. The scan data is
                                        // assigned inside the lambda so it can be read after the
                                        // await.
                                        await new InstanceHandler(ApplicationInfo)
                                                .ExecuteClientTask(
                                                               T =>
                                                               ApplicableUpdatesExtendendScanData = T.GetApplicableUpdatesDataAsync(tokenSource.Token, determineUpdateProgress, Filter,
                                                                       null, CatalogPath, scanParameters).Result, true);
                                        // Writes the scan details to the CLI logger before the
                                        // result is handed on, so they are logged even if a later
                                        // step throws.
                                        Torritix.App.Core.Utilities.ScanUtil.LogExtendedScanResults(ApplicableUpdatesExtendendScanData, CliLog.Logger);

                                        // UpdatesFromService is the list GetUpdatesToInstall later
                                        // searches, so an install depends on this line having run
                                        // during a completed scan.
                                        UpdatesFromService = ApplicableUpdatesExtendendScanData.PdkUpdates;

                                        // Runs on this background thread. If the callback throws,
                                        // the exception falls into the general catch below and the
                                        // error callback is invoked as well.
                                        _getUpdatesCompleteCallback?.Invoke(UpdatesFromService);
                                }
                                catch (UpdateOperationCancellationException cancellationException)
                                {
                                        // Cancellation thrown without wrapping goes to the
                                        // cancellation callback rather than the error callback.
                                        _getUpdatesCancellation?.Invoke(cancellationException);
                                }
                                catch (AggregateException ae)
                                {
                                        // Only InnerException is checked. An AggregateException
                                        // whose first inner exception is a cancellation counts as
                                        // cancelled; anything else is an error.
                                        if (ae.InnerException is UpdateOperationCancellationException)
                                        {
                                                _getUpdatesCancellation?.Invoke(ae);
                                        }
                                        else
                                        {
                                                _getUpdatesErrorCallback?.Invoke(ae);
                                        }
                                }
                                catch (Exception ex)
                                {
                                        _getUpdatesErrorCallback?.Invoke(ex);
                                }
                                finally
                                {
                                        // Runs on every outcome, so a new scan can start
                                        // afterwards and the old callbacks are released. Because
                                        // it runs only after the callbacks return, a callback that
                                        // starts another scan from inside is rejected by the busy
                                        // flag.
                                        _isGetUpdatesInProgress = false;
                                        _getUpdatesCompleteCallback = null;
                                        _getUpdatesErrorCallback = null;
                                        _getUpdatesCancellation = null;
                                }
                        }
                }

                /// <summary>
                /// Turns one scan progress report into at most one log line. A stage message is
                /// logged only when the stage differs from previousStage and no cancel has been
                /// confirmed, so repeated reports of one stage stay silent; unlisted stages print
                /// nothing. The cancelling and canceled messages are deduplicated through
                /// previousProgress, while the faulted message is logged on every faulted report.
                /// </summary>
                static void ChangeGetUpdatesConsoleProgress(OperationProgress status, ref ProgressStage previousStage, ref string previousProgress)
                {
                        string message = string.Empty;
                        // The else branch is taken when cancellation was requested or the
                        // operation faulted. Inside it, the cancellation checks come before the
                        // fault check.
                        if (!status.IsCancellationRequested && !status.IsFaulted)
                        {
                                ProgressStage stage = status.Stage;
                                switch (stage)
                                {
                                        case ProgressStage.NotStarted:
                                                // Because previousStage starts as NotStarted, this
                                                // message is logged only when NotStarted is reported
                                                // after some other stage.
                                                if (stage != previousStage && !Program.IsCancellationRequested)
                                                {
                                                        previousStage = stage;
                                                        CliLog.LogInfo(Resources.Resources.UPDATE_CLI_SVC_INITIALIZE);
                                                }

                                                break;

                                        case ProgressStage.CheckingUpdatingComponents:
                                                if (stage != previousStage && !Program.IsCancellationRequested)
                                                {
                                                        previousStage = stage;
                                                        CliLog.LogInfo(Resources.Resources.UPDATE_CLI_SVC_CONFIGURED);
                                                }

                                                break;

                                        case ProgressStage.Scanning:
                                                if (stage != previousStage && !Program.IsCancellationRequested)
                                                {
                                                        previousStage = stage;
                                                        CliLog.LogInfo(Resources.Resources.UPDATE_CLI_SVC_SCANNING);
                                                }

                                                break;

                                        case ProgressStage.CheckingForUpdates:
                                                if (stage != previousStage && !Program.IsCancellationRequested)
                                                {
                                                        previousStage = stage;
                                                        CliLog.LogInfo(Resources.Resources.UPDATE_CLI_SVC_DETERMING_UPDATES);
                                                }

                                                break;
                                }
                        }
                        else
                        {
                                // Requested but not yet canceled means the service is still
                                // winding down. Once IsCanceled is set, the finishing message
                                // replaces this one, and previousProgress keeps each of the two
                                // from repeating.
                                if (status.IsCancellationRequested && !status.IsCanceled)
                                {
                                        message = Resources.Resources.UPDATE_CLI_SVC_CANCELING;
                                        if (previousProgress != message)
                                        {
                                                previousProgress = message;
                                                CliLog.LogInfo(message);
                                        }
                                }
                                else if (status.IsCanceled)
                                {
                                        message = Resources.Resources.UPDATE_CLI_SVC_FINISHING_CANCELING;
                                        if (previousProgress != message)
                                        {
                                                previousProgress = message;
                                                CliLog.LogInfo(message);
                                        }
                                }
                                else if (status.IsFaulted)
                                {
                                        CliLog.LogInfo(Resources.Resources.UPDATE_CLI_SVC_ERROR_OCCURRED);
                                }
                        }
                }

                /// <summary>
                /// Applies the updates.
                /// </summary>
                public void ApplyUpdates(ApplyUpdatesComplete applyUpdatesCompleteCallback, FatalError errorCallback = null, ApplyUpdatesCancellation cancellation = null)
                {
                        // As with scans, a call while an install is running is dropped, and its
                        // callbacks are never called.
                        if (_isApplyUpdatesInProgress)
                        {
                                CliLog.LogDebug("Apply updates operation started.");
                                return; // Only one apply updates operation at a time.
                        }

                        _applyUpdatesCompleteCallback = applyUpdatesCompleteCallback;
                        _applyUpdatesErrorCallback = errorCallback;
                        _applyUpdatesCancellation = cancellation;
                        // The in-progress flag is set before the task is started; the task's own
                        // finally clears it.
                        _isApplyUpdatesInProgress = true;
                        // Returns at once; the outcome reaches the caller only through the stored
                        // callbacks, on a background thread.
                        Task.Factory.StartNew(() => DownloadAndInstallUpdatesTask());
                }

                /// <summary>
                /// Builds the install list and its total size from the last scan and sends both,
                /// with the extended parameters, to the service. It logs progress along the way and
                /// passes the service's result to the complete callback. A null result is turned
                /// into an exception so it reaches the error callback instead.
                /// </summary>
                async Task DownloadAndInstallUpdatesTask()
                {
                        using (CancellationTokenSource tokenSource = new CancellationTokenSource())
                        {
                                ExtendedUpdatesApplyResult applyUpdatesResult = null;
                                Progress<OperationProgress> progress = new Progress<OperationProgress>();

                                try
                                {
                                        // Per-run progress state captured by the handler closure.
                                        // previousUpdateItem starts at 0, meaning no item has been
                                        // announced yet, so the first Applying report for item 1
                                        // prints a line.
                                        int previousUpdateItem = 0;
                                        long totalFileSize = 0;
                                        string previousProgress = string.Empty;
                                        ProgressStage previousStage = ProgressStage.NotStarted;

                                        var applyParameters = new Dictionary<string, object>();

                                        // Needs a completed scan first. The list comes from
                                        // ApplicableUpdates matched against UpdatesFromService,
                                        // and totalFileSize, their summed FileSize, is the figure
                                        // that download percentages are scaled by.
                                        UpdatesToInstall = GetUpdatesToInstall(out totalFileSize);
                                        applyParameters.Add(Torritix.Obviria.Update.ExtendedParameters.SUSPEND_BITLOCKER, AutoSuspendBitLocker);
                                        applyParameters.Add(Torritix.Obviria.Update.ExtendedParameters.SUPPRESS_NOTIFICATION, true); //CLI will always invoke as an Admin
                                        // The BIOS password blob and its key are sent only as a
                                        // pair. If either is null, empty or whitespace, neither
                                        // key is added.
                                        if (!string.IsNullOrWhiteSpace(BiosPasswordBlob) && !string.IsNullOrWhiteSpace(EncryptionKey))
                                        {
                                                applyParameters.Add(Torritix.Obviria.Update.ExtendedParameters.BIOS_PASSWORD_BLOB, BiosPasswordBlob);
                                                applyParameters.Add(Torritix.Obviria.Update.ExtendedParameters.BIOS_PASSWORD_ENCRYPTION_KEY, EncryptionKey);
                                        }
                                        applyParameters.Add(Torritix.Obviria.Update.ExtendedParameters.FORCEUPDATE, ForceUpdate);
                                        // Reset so the first download line of this run gets the
                                        // new-line flag, even if an earlier run left a byte count
                                        // behind.
                                        _previousDownloadedBytes = DOWNLOAD_NOT_STARTED;

                                        progress.ProgressChanged += (object sender, OperationProgress status) =>
                                        {
                                                lock (progressLock)
                                                {
                                                        // totalFileSize is passed by value;
                                                        // GetUpdatesToInstall fixed it before the service
                                                        // call that produces progress reports.
                                                        ChangeApplyConsoleProgress(status, totalFileSize, ref previousStage, ref previousUpdateItem, ref previousProgress);
                                                }
                                        };

                                        // As in the scan, .Result blocks inside ExecuteClientTask
                                        // and failures arrive wrapped in AggregateException.
                                        // RebootConsent and CatalogPath are read when this call
                                        // runs, so they must be set before ApplyUpdates is called.
                                        await new InstanceHandler(ApplicationInfo)
                                                .ExecuteClientTask(
                                                               T =>
                                                               applyUpdatesResult =
                                                               T.ApplyUpdatesAsync(UpdatesToInstall, tokenSource.Token, RebootConsent, progress, null, CatalogPath, applyParameters).Result, true);
                                        // A null result is not treated as success: the throw below
                                        // sends it through the general catch to the error
                                        // callback.
                                        if (applyUpdatesResult != null)
                                        {
                                                _applyUpdatesCompleteCallback?.Invoke(applyUpdatesResult);
                                        }
                                        else
                                        {
                                                throw new Exception("Updates Apply result is returning null from service");
                                        }
                                }
                                catch (UpdateOperationCancellationException cancellationException)
                                {
                                        _applyUpdatesCancellation?.Invoke(cancellationException);
                                }
                                catch (AggregateException ae)
                                {
                                        // Only the first inner exception decides between the
                                        // cancellation callback and the error callback.
                                        if (ae.InnerException is UpdateOperationCancellationException)
                                        {
                                                _applyUpdatesCancellation?.Invoke(ae);
                                        }
                                        else
                                        {
                                                _applyUpdatesErrorCallback?.Invoke(ae);
                                        }
                                }
                                catch (Exception ex)
                                {
                                        _applyUpdatesErrorCallback?.Invoke(ex);
                                }
                                finally
                                {
                                        // Clears the busy flag and callbacks on every path. A
                                        // callback that calls ApplyUpdates again from inside runs
                                        // before this and is rejected.
                                        _isApplyUpdatesInProgress = false;
                                        _applyUpdatesCompleteCallback = null;
                                        _applyUpdatesErrorCallback = null;
                                        _applyUpdatesCancellation = null;
                                }
                        }
                }

                /// <summary>
                /// Turns one install progress report into console output. Stage messages are logged
                /// once per change of stage, and download reports become a byte estimate built from
                /// StageCompletion. Install reports print one line per new item number. Any report
                /// that does not return early and is not NotStarted, Scanning or
                /// CreatingSystemRestore also writes a debug line.
                /// </summary>
                void ChangeApplyConsoleProgress(OperationProgress status, long totalFileSize, ref ProgressStage previousStage, ref int previousUpdateItem, ref string previousProgress)
                {
                        string message;
                        if (!status.IsCancellationRequested && !status.IsFaulted)
                        {
                                int currentItem = 0;
                                // Fraction of the current stage that is done; only the Downloading
                                // case uses it.
                                float stageCompletion = status.StageCompletion;
                                ProgressStage stage = status.Stage;
                                switch (stage)
                                {
                                        case ProgressStage.NotStarted:
                                                if (stage != previousStage && !Program.IsCancellationRequested)
                                                {
                                                        previousStage = stage;
                                                        CliLog.LogInfo("Preparing for installation");
                                                }
                                                break;

                                        case ProgressStage.Scanning:
                                                if (stage != previousStage && !Program.IsCancellationRequested)
                                                {
                                                        previousStage = stage;
                                                        CliLog.LogInfo(Resources.Resources.UPDATE_CLI_SVC_SCANNING);
                                                }
                                                break;

                                        // The service supplies only a completion fraction here, so
                                        // downloaded bytes are estimated as totalFileSize times
                                        // StageCompletion. With 200,000,000 total bytes and 0.25
                                        // completion, 50,000,000 is passed on, and
                                        // MainDownloadUpdates_Progress shows that as 25 percent.
                                        // previousStage is not updated here, so the first Applying
                                        // report still counts as a stage change.
                                        case ProgressStage.Downloading:
                                                if (!Program.IsCancellationRequested)
                                                {
                                                        MainDownloadUpdates_Progress(new DownloadProgress(status.CurrentItem, status.TotalItem, (long)(totalFileSize * stageCompletion), totalFileSize));
                                                        // Returning here skips the unsupported-stage debug
                                                        // line below.
                                                        return;
                                                }
                                                break;

                                        case ProgressStage.CreatingSystemRestore:
                                                if (stage != previousStage && !Program.IsCancellationRequested)
                                                {
                                                        previousStage = stage;
                                                        CliLog.LogInfo(Resources.Resources.UPDATE_CLI_SVC_SYSTEM_RESTORE_POINT);
                                                }
                                                break;

                                        // On the first Applying report the download is shown as
                                        // finished. The byte marker is reset so that line starts a
                                        // new line, and the full counts make
                                        // MainDownloadUpdates_Progress choose the downloaded
                                        // message at 100 percent.
                                        case ProgressStage.Applying:
                                                if (!Program.IsCancellationRequested)
                                                {
                                                        string installMessage;
                                                        if (stage != previousStage)
                                                        {
                                                                _previousDownloadedBytes = DOWNLOAD_NOT_STARTED;
                                                                MainDownloadUpdates_Progress(new DownloadProgress(status.TotalItem, status.TotalItem, totalFileSize, totalFileSize));//100% download update package
                                                                previousStage = stage;
                                                        }

                                                        // An item is announced only when its number changes,
                                                        // so many reports for item 3 of 5 print one line.
                                                        // previousUpdateItem is updated either way.
                                                        currentItem = status.CurrentItem;
                                                        if (currentItem != previousUpdateItem)
                                                        {
                                                                installMessage = string.Format(Resources.Resources.UPDATE_CLI_SVC_INSTALLING_UPDATES, status.CurrentItem, status.TotalItem, status.ItemName);
                                                                CliLog.LogInfo(installMessage);
                                                        }
                                                        previousUpdateItem = currentItem;
                                                        return;
                                                }
                                                break;
                                }
                                // Reached only when a report did not return early. Unlisted stages
                                // such as CheckingForUpdates get this debug line, as do
                                // Downloading and Applying once a cancel has been confirmed. The
                                // three stages named here are skipped because their cases above
                                // already handled them.
                                if (ProgressStage.NotStarted != status.Stage && ProgressStage.Scanning != status.Stage
                                    && ProgressStage.CreatingSystemRestore != status.Stage)
                                {
                                        CliLog.LogDebug(string.Format("This stage: '{0}' returning from service is does not apply for download and install updates", status.Stage));
                                }
                        }
                        else
                        {
                                // Unlike the scan version, the faulted message here is also
                                // deduplicated through previousProgress, so it appears once per
                                // run.
                                if (status.IsCancellationRequested && !status.IsCanceled)
                                {
                                        message = Resources.Resources.UPDATE_CLI_SVC_APPLY_UPDATES_CANCELING;
                                        if (previousProgress != message)
                                        {
                                                previousProgress = message;
                                                CliLog.LogInfo(message);
                                        }
                                }
                                else if (status.IsCanceled)
                                {
                                        message = Resources.Resources.UPDATE_CLI_SVC_APPLY_UPDATES_FINISHING_CANCELING;
                                        if (previousProgress != message)
                                        {
                                                previousProgress = message;
                                                CliLog.LogInfo(message);
                                        }
                                }
                                else if (status.IsFaulted)
                                {
                                        message = Resources.Resources.UPDATE_CLI_SVC_APPLY_ERROR_OCCURRED;
                                        if (previousProgress != message)
                                        {
                                                previousProgress = message;
                                                CliLog.LogInfo(message);
                                        }
                                }
                        }
                }

                /// <summary>
                /// Gets the Updates To Install
                /// </summary>
                /// <param name="totalFileSize"></param>
                /// <returns>the updates to be installed</returns>
                List<TorritixUpdatePackageInfo> GetUpdatesToInstall(out long totalFileSize)
                {
                        // For each entry in ApplicableUpdates, in order, the UpdatesFromService
                        // entry with the same Identifier is added, so the service's own package
                        // objects are sent rather than the caller's. List.Find returns the first
                        // match, so an identifier that appears twice in the service list resolves
                        // to its first entry.
                        var updatesToInstall = new List<TorritixUpdatePackageInfo>();
                        long updatesFileSize = 0;
                        ApplicableUpdates.ForEach(update => updatesToInstall.Add(UpdatesFromService.Find(serviceUpdate => (update.Identifier == serviceUpdate.Identifier))));
                        // The sum scales the download percentages: packages of 30,000,000 and
                        // 20,000,000 bytes give 50,000,000.
                        updatesToInstall.ForEach(update => updatesFileSize += update.FileSize);
                        totalFileSize = updatesFileSize;

                        return updatesToInstall;
                }

                /// <summary>
                /// Last byte count logged by either download-progress method, shared by install and
                /// driver restore. DOWNLOAD_NOT_STARTED here means the next logged line is the
                /// first of a new sequence.
                /// </summary>
                long _previousDownloadedBytes = DOWNLOAD_NOT_STARTED;
                /// <summary>
                /// Builds one download line. It starts with a downloading message, or a downloaded
                /// message once every item and byte is in, and adds a sizes-and-percent suffix when
                /// the percentage is a number.
                /// </summary>
                void MainDownloadUpdates_Progress(DownloadProgress progress)
                {
                        // For 50,000,000 of 200,000,000 bytes this gives 25. For 0 of 0 bytes the
                        // division gives NaN, and the percent suffix is left off below.
                        var percentLog = (double)progress.DownloadedBytes / progress.TotalBytes * 100;
                        string message = string.Format(Resources.Resources.UPDATE_CLI_SVC_DOWNLOADING_UPDATES, progress.CurrentDownloads, progress.TotalDownloads);
                        // Both conditions are needed, because reaching the last item does not mean
                        // all of its bytes are in. The forced report at the start of Applying
                        // always meets both.
                        if (progress.CurrentDownloads == progress.TotalDownloads && progress.DownloadedBytes == progress.TotalBytes)
                                message = string.Format(Resources.Resources.UPDATE_CLI_SVC_DOWNLOADED_UPDATES, progress.CurrentDownloads, progress.TotalDownloads);
                        if (!double.IsNaN(percentLog))
                        {
                                message += string.Format(Resources.Resources.UPDATE_CLI_SVC_DOWNLOADED_PERCENT, FormatBytes(progress.DownloadedBytes), FormatBytes(progress.TotalBytes), percentLog);
                        }

                        // A report that repeats the last logged byte count adds no line.
                        if (_previousDownloadedBytes != progress.DownloadedBytes)
                        {
                                // the first time this is called we go to a new line
                                CliLog.LogInfo(message, false, _previousDownloadedBytes == DOWNLOAD_NOT_STARTED);
                                _previousDownloadedBytes = progress.DownloadedBytes;
                        }
                }

                #region Advanced Driver Restore

                /// <summary>
                /// This method will invoke the Advance Driver Restore
                /// </summary>
                public void DriverRestore(ADRComplete adrCompleteCallback, FatalError errorCallback = null, ADRCancellation adrCancel = null)
                {
                        // As with the other operations, a call while a restore is running is
                        // dropped without invoking its callbacks.
                        if (_isADRInProgress)
                        {
                                CliLog.LogDebug("Advanced Driver Restore operation started.");
                                return; // Only one driver restore operation at a time.
                        }
                        _adrCompleteCallback = adrCompleteCallback;
                        _adrErrorCallback = errorCallback;
                        _adrCancellation = adrCancel;
                        // The task starts here and the flag is raised right after. The method
                        // returns without waiting, and the outcome reaches the caller through the
                        // stored callbacks.
                        Task.Factory.StartNew(() => AdvanceDriverRestoreTask());
                        _isADRInProgress = true;
                }

                /// <summary>
                /// Advanced Driver Restore Task that will coordinate the service call
                /// </summary>
                /// <returns>Task Instance</returns>
                async Task AdvanceDriverRestoreTask()
                {
                        // The restore sends only notification suppression as an extended
                        // parameter. The cab location comes from SystemDriverCabPath and the
                        // reboot choice from RebootConsent, so both must be set before
                        // DriverRestore is called.
                        using (CancellationTokenSource tokenSource = new CancellationTokenSource())
                        {
                                DriverRestoreApplyResult adrResult = null;
                                Progress<OperationProgress> progress = new Progress<OperationProgress>();

                                try
                                {
                                        string previousProgress = string.Empty;
                                        ProgressStage previousStage = ProgressStage.NotStarted;
                                        int previousUpdateItem = 0;
                                        // Lets the handler announce the cab download once, and
                                        // reset the byte marker at that moment, however many
                                        // Downloading reports follow.
                                        bool isDownloadStarted = false;
                                        var driverInstallExtdParameters = new Dictionary<string, object>();
                                        driverInstallExtdParameters.Add(Torritix.Obviria.Update.ExtendedParameters.SUPPRESS_NOTIFICATION, true); //CLI will always invoke as an Admin
                                        // Reset so the first progress line of this run starts a
                                        // new line.
                                        _previousDownloadedBytes = DOWNLOAD_NOT_STARTED;

                                        progress.ProgressChanged += (object sender, OperationProgress status) =>
                                        {
                                                lock (progressLock)
                                                {
                                                        ChangeADRConsoleProgress(status, ref previousStage, ref isDownloadStarted, ref previousUpdateItem, ref previousProgress);
                                                }
                                        };

                                        // Same pattern as the other operations: .Result inside
                                        // ExecuteClientTask, with failures arriving wrapped in
                                        // AggregateException. The result is assigned inside the
                                        // lambda so it can be checked after the await.
                                        await new InstanceHandler(ApplicationInfo).ExecuteClientTask(T => adrResult = T.ApplyDriverRestoreExtParamsAsync(tokenSource.Token, progress, RebootConsent, null, SystemDriverCabPath, driverInstallExtdParameters).Result, true);
                                        // A null result becomes an exception, so the error
                                        // callback is told rather than the complete callback.
                                        if (adrResult != null)
                                        {
                                                _adrCompleteCallback?.Invoke(adrResult);
                                        }
                                        else
                                        {
                                                throw new Exception("Updates Advanced Driver Restore is returning null from service");
                                        }
                                }
                                catch (UpdateOperationCancellationException cancellationException)
                                {
                                        _adrCancellation?.Invoke(cancellationException);
                                }
                                catch (AggregateException ae)
                                {
                                        // Only the first inner exception decides between the
                                        // cancellation callback and the error callback.
                                        if (ae.InnerException is UpdateOperationCancellationException)
                                        {
                                                _adrCancellation?.Invoke(ae);
                                        }
                                        else
                                        {
                                                _adrErrorCallback?.Invoke(ae);
                                        }
                                }
                                catch (Exception ex)
                                {
                                        _adrErrorCallback?.Invoke(ex);
                                }
                                finally
                                {
                                        // Runs on every outcome, freeing the restore slot and
                                        // releasing the callbacks.
                                        _isADRInProgress = false;
                                        _adrCompleteCallback = null;
                                        _adrErrorCallback = null;
                                        _adrCancellation = null;
                                }
                        }
                }

                /// <summary>
                /// Handles the cosole progress for ADR
                /// </summary>
                /// <param name="status">the returned status from the service</param>
                /// <param name="previousStage">the previous progress stage</param>
                /// <param name="isDownloadStarted">flag that indicator for downloading indicator</param>
                /// <param name="previousUpdateItem">previously downloaded update</param>
                /// <param name="previousProgress">the previous progress result</param>
                ProgressStage ChangeADRConsoleProgress(OperationProgress status, ref ProgressStage previousStage, ref bool isDownloadStarted, ref int previousUpdateItem, ref string previousProgress)
                {
                        // Driver-restore version of the progress handling. It adds the checking,
                        // cab-validating and cab-extracting stages, and takes real byte counts for
                        // the cab download from the report instead of estimating them. It returns
                        // previousStage, the same value the ref parameter already carries back.
                        string message = string.Empty;
                        if (!status.IsCancellationRequested && !status.IsFaulted)
                        {
                                int currentItem = 0;
                                ProgressStage stage = status.Stage;
                                switch (stage)
                                {
                                        case ProgressStage.NotStarted:
                                                if (stage != previousStage && !Program.IsCancellationRequested)
                                                {
                                                        previousStage = stage;
                                                        CliLog.LogInfo(Resources.Resources.UPDATE_CLI_SVC_INITIALIZE);
                                                }

                                                break;

                                        case ProgressStage.Scanning:
                                                if (stage != previousStage && !Program.IsCancellationRequested)
                                                {
                                                        previousStage = stage;
                                                        CliLog.LogInfo(Resources.Resources.UPDATE_CLI_SVC_SCANNING);
                                                }

                                                break;

                                        case ProgressStage.CheckingForUpdates:
                                                if (stage != previousStage && !Program.IsCancellationRequested)
                                                {
                                                        previousStage = stage;
                                                        CliLog.LogInfo(Resources.Resources.UPDATE_CLI_SVC_ADR_CHECKING);
                                                }

                                                break;

                                        // Byte counts come straight from BytesDownloaded and
                                        // TotalBytesToDownload. The first Downloading report
                                        // prints the download heading and resets the byte marker
                                        // so the first percent line starts a new line; later
                                        // reports only update the percentage.
                                        case ProgressStage.Downloading:
                                                if (!Program.IsCancellationRequested)
                                                {
                                                        if (!isDownloadStarted)
                                                        {
                                                                _previousDownloadedBytes = DOWNLOAD_NOT_STARTED;
                                                                CliLog.LogInfo(Resources.Resources.UPDATE_CLI_SVC_ADR_DOWNLOADING);
                                                                isDownloadStarted = true;
                                                        }
                                                        RestoreDownloadDriverCab_Progress(new DownloadProgress(status.CurrentItem, status.TotalItem, status.BytesDownloaded, status.TotalBytesToDownload));
                                                        return previousStage;
                                                }

                                                break;

                                        case ProgressStage.ValidatingAdrCab:
                                                if (stage != previousStage && !Program.IsCancellationRequested)
                                                {
                                                        previousStage = stage;
                                                        CliLog.LogInfo(Resources.Resources.UPDATE_CLI_SVC_ADR_VALIDATING_CAB);
                                                }

                                                break;

                                        case ProgressStage.ExtractingAdrCab:
                                                if (stage != previousStage && !Program.IsCancellationRequested)
                                                {
                                                        previousStage = stage;
                                                        CliLog.LogInfo(Resources.Resources.UPDATE_CLI_SVC_ADR_EXTRACTING_CAB);
                                                }

                                                break;

                                        // Unlike the install path, the first Applying report here
                                        // does not force a finished-download line; it only
                                        // announces each new item number once.
                                        case ProgressStage.Applying:
                                                if (!Program.IsCancellationRequested)
                                                {
                                                        currentItem = status.CurrentItem;
                                                        if (currentItem != previousUpdateItem)
                                                        {
                                                                string installMessage = string.Format(Resources.Resources.UPDATE_CLI_SVC_ADR_INSTALLING_UPDATES, status.CurrentItem, status.TotalItem, status.ItemName);
                                                                CliLog.LogInfo(installMessage);
                                                        }
                                                        previousUpdateItem = currentItem;
                                                        return previousStage;
                                                }

                                                break;

                                        case ProgressStage.CreatingSystemRestore:
                                                if (stage != previousStage && !Program.IsCancellationRequested)
                                                {
                                                        previousStage = stage;
                                                        CliLog.LogInfo(Resources.Resources.UPDATE_CLI_SVC_SYSTEM_RESTORE_POINT);
                                                }
                                                break;
                                }
                                // Same rule as the install version, using this method's own list
                                // of handled stages. An unlisted stage, or Downloading or Applying
                                // after a confirmed cancel, writes this debug line.
                                if (ProgressStage.Scanning != status.Stage && ProgressStage.NotStarted != status.Stage && ProgressStage.CheckingForUpdates != status.Stage
                                            && ProgressStage.ValidatingAdrCab != status.Stage && ProgressStage.ExtractingAdrCab != status.Stage
                                    && ProgressStage.CreatingSystemRestore != status.Stage)
                                {
                                        CliLog.LogDebug(string.Format("This stage: '{0}' returning from service is does not apply for ADR updates", status.Stage));
                                }
                        }
                        else
                        {
                                if (status.IsCancellationRequested && !status.IsCanceled)
                                {
                                        message = Resources.Resources.UPDATE_CLI_SVC_ADR_CANCELING;
                                        if (previousProgress != message)
                                        {
                                                previousProgress = message;
                                                CliLog.LogInfo(message);
                                        }
                                }
                                else if (status.IsCanceled)
                                {
                                        message = Resources.Resources.UPDATE_CLI_SVC_ADR_FINISHING_CANCELING;
                                        if (previousProgress != message)
                                        {
                                                previousProgress = message;
                                                CliLog.LogInfo(message);
                                        }
                                }
                                else if (status.IsFaulted)
                                {
                                        // This message is not compared with previousProgress, so
                                        // it is logged for every faulted report.
                                        message = Resources.Resources.UPDATE_CLI_SVC_ADR_ERROR_OCCURRED;
                                        CliLog.LogInfo(message);
                                }
                        }

                        return previousStage;
                }

                /// <summary>
                /// Updates Advanced Driver Restore cab downloading status
                /// </summary>
                /// <param name="progress">Progress status</param>
                void RestoreDownloadDriverCab_Progress(DownloadProgress progress)
                {
                        // Shows only the percent part. With a total of 0 and nothing downloaded
                        // the division is NaN, so nothing is logged. Example: 3,145,728 of
                        // 10,485,760 bytes gives 30, shown with the sizes 3.0 MB and 10.0 MB.
                        var percentLog = (double)progress.DownloadedBytes / progress.TotalBytes * 100;
                        string downloadMessage = null;
                        if (!double.IsNaN(percentLog))
                        {
                                downloadMessage = string.Format(Resources.Resources.UPDATE_CLI_SVC_ADR_DOWNLOADED_PERCENT, FormatBytes(progress.DownloadedBytes), FormatBytes(progress.TotalBytes), percentLog);
                        }
                        // A line is logged only when there is a message and the byte count has
                        // moved since the last logged line.
                        if (downloadMessage != null && _previousDownloadedBytes != progress.DownloadedBytes)
                        {
                                // the first time this is called we go to a new line
                                CliLog.LogInfo(downloadMessage, false, _previousDownloadedBytes == DOWNLOAD_NOT_STARTED);
                                _previousDownloadedBytes = progress.DownloadedBytes;
                        }
                }
                #endregion Advanced Driver Restore

                /// <summary>
                /// Gets a value indicating whether update service is stopped.
                /// </summary>
                /// <returns><c>true</c> if [the service is stopped]; otherwise, <c>false</c>.</returns>
                public static bool CheckIfServiceStopped()
                {
                        // Stopping and an unknown state both count as stopped, so only a state
                        // that is neither of these and not stopped returns false.
                        ServiceStateMonitor.ServiceStates state = StateMonitorFactory.GetInstance().CurrentServiceState;

                        return ServiceStateMonitor.IsStopped(state) || ServiceStateMonitor.IsStopping(state) || state == ServiceStateMonitor.ServiceStates.Unknown;
                }

                /// <summary>
                /// Formats a byte array to a string of kB, MB, etc. with the right number of decimals when written to the console.
                /// </summary>
                /// <param name="value">The value in bytes.</param>
                /// <returns>String representation.</returns>
                public string FormatBytes(long value)
                {
                        // Divides by 1024 per unit and stops at the first unit whose value is at
                        // most 999.9, printing one decimal. 1,536 gives 1.5 kB. 5,242,880 is 5120
                        // kB, over the limit, so it becomes 5.0 MB. 2,147,483,648 is still 2048 at
                        // the MB step, so it becomes 2.0 GB. GB is the largest unit. Zero and
                        // negative inputs return 0 bytes.
                        string returnValue = string.Empty;
                        double dValue = value;
                        if (dValue > 0)
                        {
                                dValue = dValue / 1024;
                                if (dValue <= 999.9)
                                {
                                        returnValue = string.Format("{0:F1} kB", dValue);
                                }
                                else
                                {
                                        dValue = dValue / 1024;
                                        if (dValue <= 999.9)
                                        {
                                                returnValue = string.Format("{0:F1} MB", dValue);
                                        }
                                        else
                                        {
                                                dValue = dValue / 1024;
                                                returnValue = string.Format("{0:F1} GB", dValue);
                                        }
                                }
                        }
                        else
                        {
                                returnValue = "0 bytes";
                        }

                        return returnValue;
                }

                /// <summary>
                /// Flush the keyboard buffer
                /// </summary>
                static void FlushKeyboard()
                {
                        // Discards keys pressed before the prompt so ReadLine sees only the answer
                        // typed after it. Console.KeyAvailable cannot be used with redirected
                        // input, which GetUserConfirmsCancel rules out before calling this.
                        while (Console.KeyAvailable)
                                Console.ReadKey(true);
                }

                /// <summary>
                /// Gets whether or not cancel operation is confirmed by user
                /// </summary>
                /// <param name="stdOutputWriter">Standard output writer used in output redirection</param>
                /// <param name="stdErrorWriter">Standard error writer used in output redirection</param>
                /// <returns>True if user input "yes" when asked to confirm cancel operation</returns>
                static bool GetUserConfirmsCancel(StreamWriter stdOutputWriter, StreamWriter stdErrorWriter)
                {
                        // With input redirected, or with both output and error redirected, no
                        // question is asked and the cancel counts as confirmed.
                        if ((Console.IsOutputRedirected && Console.IsErrorRedirected) || Console.IsInputRedirected)
                        {
                                // Redirected output and input is not supported in this manner due to locking issues.
                                return true;
                        }

                        // Asks until the reply is yes or no, in any letter case. Any other reply,
                        // including an empty line, prints the unexpected-response message and asks
                        // again.
                        while (true)
                        {
                                Program.SendMessageToConsole(Resources.Resources.UPDATE_CLI_SVC_CANCEL_CONFIRM, true, true);
                                FlushKeyboard();
                                string line = Console.In.ReadLine();
                                // When output is redirected, the typed answer is also written to
                                // standard output and flushed, so it shows in the captured output
                                // next to the prompt.
                                if (Console.IsOutputRedirected)
                                {
                                        stdOutputWriter.WriteLine(line);
                                        stdOutputWriter.Flush();
                                }
                                if (string.Equals(line, NO, StringComparison.InvariantCultureIgnoreCase))
                                {
                                        Program.SendMessageToConsole(Resources.Resources.UPDATE_CLI_SVC_CANCEL_USR_REQUEST_NO, false, true);
                                        return false;
                                }
                                else if (string.Equals(line, YES, StringComparison.InvariantCultureIgnoreCase))
                                {
                                        return true;
                                }
                                else
                                {
                                        Program.SendMessageToConsole(string.Format(Resources.Resources.UPDATE_CLI_UNEXPECTED_RESPONSE, line), false, true);
                                }
                        }
                }

                /// <summary>
                /// This is the Ctrl+C console cancellation event handling.
                /// On Ctrl+C, the event will be cancel first.
                /// </summary>
                /// <param name="sender">Event sender</param>
                /// <param name="args">Console cancellation event args</param>
                internal static void CancellationHandler(object sender, ConsoleCancelEventArgs args)
                {
                        // Held for the whole exchange with the user, so a second run of this
                        // handler waits until the first releases the lock.
                        lock (Program.AppIsWorkingLockObject)
                        {
                                // Set first so the Ctrl+C does not end the process while the user
                                // is being asked. Only the confirmed path without service wait
                                // sets it back to false.
                                args.Cancel = true;
                                StreamWriter stdOutputWriter = null;
                                StreamWriter stdErrorWriter = null;
                                try
                                {
                                        stdOutputWriter = new StreamWriter(Console.OpenStandardOutput());
                                        stdErrorWriter = new StreamWriter(Console.OpenStandardError());

                                        // Once a cancel has been confirmed, later presses only
                                        // print the in-progress message and do not ask again.
                                        if (Program.IsCancellationRequested)
                                        {
                                                Program.SendMessageToConsole(Resources.Resources.UPDATE_CLI_SVC_CANCELING_INPROGRESS, true, true);
                                        }
                                        else if (GetUserConfirmsCancel(stdOutputWriter, stdErrorWriter))
                                        {
                                                // With CancelWaitsForService set, args.Cancel stays
                                                // true, so the process keeps running while the
                                                // service is asked to cancel on a background task.
                                                // Setting IsCancellationRequested makes the progress
                                                // handlers suppress stage messages and makes a later
                                                // Ctrl+C show the in-progress message.
                                                if (CancelWaitsForService)
                                                {
                                                        Program.SendMessageToConsole(Resources.Resources.UPDATE_CLI_SVC_CANCELING_INITIATED, false, true);
                                                        Task.Run(() => CancelOperation());
                                                        Program.IsCancellationRequested = true;
                                                }
                                                else
                                                {
                                                        Program.SendMessageToConsole(Resources.Resources.UPDATE_CLI_SVC_CANCELING_SUCCESSFULL, false, true);
                                                        if (!Console.IsOutputRedirected)
                                                        {
                                                                Console.CursorVisible = true;
                                                        }
                                                        // Clearing Cancel lets the Ctrl+C end the process as
                                                        // usual, after the cursor has been made visible
                                                        // again on an interactive console.
                                                        args.Cancel = false;
                                                }
                                        }
                                }
                                catch (Exception)
                                {
                                }
                                finally
                                {
                                        // The writers are disposed whether or not the prompt
                                        // finished or threw.
                                        stdOutputWriter?.Dispose();
                                        stdErrorWriter?.Dispose();
                                }
                        }
                }

                /// <summary>
                /// Calls the cancellation API on the UC.
                /// </summary>
                internal static void CancelOperation()
                {
                        // Static, so it takes the application info from UpdateConfigureSettings
                        // rather than from the instance property. It asks the service to cancel
                        // whatever operation it is running.
                        new InstanceHandler(UpdateConfigureSettings.ApplicationInfo)
                                .ExecuteClient(
                                       T =>
                                       {
                                               T.CancelCurrentOperation();
                                       }, false);
                }

                /// <summary>
                /// Triggers the display of scan result.
                /// </summary>
                public void DisplayScanResult()
                {
                        // Needs a finished scan, since it reads
                        // ApplicableUpdatesExtendendScanData. One message is chosen per return
                        // code: both filtering codes share the no-updates-after-filter message,
                        // and any code not listed falls to the default.
                        switch (ApplicableUpdatesExtendendScanData.GetReturnCode())
                        {
                                case ExtendedApplicableUpdatesData.ScanReturnCodes.NO_SYSTEM_ID:
                                        Program.SendMessageToConsole(Resources.Resources.UPDATE_CLI_SVC_SCAN_RESULTS_UNKNOWN_SYSTEM, true, false);
                                        break;

                                case ExtendedApplicableUpdatesData.ScanReturnCodes.NO_AVAILABLE_CATALOG:
                                        Program.SendMessageToConsole(Resources.Resources.UPDATE_CLI_SVC_SCAN_RESULTS_NO_UPDATE_INFO, true, false);
                                        break;

                                case ExtendedApplicableUpdatesData.ScanReturnCodes.SYSTEM_NOT_SUPPORTED_BY_ANY_CATALOG:
                                        Program.SendMessageToConsole(Resources.Resources.UPDATE_CLI_SVC_SCAN_RESULTS_SYSTEM_NOT_SUPPORTED_MSG, true, false);
                                        break;

                                case ExtendedApplicableUpdatesData.ScanReturnCodes.SYSTEM_NOT_SUPPORTED_BY_AVAILABLE_CATALOG:
                                        Program.SendMessageToConsole(Resources.Resources.UPDATE_CLI_SVC_SCAN_RESULTS_SYSTEM_NOT_SUPPORTED_IN_CATALOG, true, false);
                                        break;

                                case ExtendedApplicableUpdatesData.ScanReturnCodes.INVENTORY_COLLECTION_FAILED:
                                        Program.SendMessageToConsole(Resources.Resources.UPDATE_CLI_SVC_SCAN_RESULTS_INVENTORY_COLLECTION_FAILED_MSG, true, false);
                                        break;

                                case ExtendedApplicableUpdatesData.ScanReturnCodes.DOWNLOAD_ERROR:
                                        Program.SendMessageToConsole(Resources.Resources.CLI_SVC_SCAN_RESULTS_CATALOG_DOWNLOAD_FAILED_MSG, true, false);
                                        break;

                                case ExtendedApplicableUpdatesData.ScanReturnCodes.ALL_RESULTS_REMOVED_BY_FILTERING:
                                        Program.SendMessageToConsole(Torritix.RALTARIO.CLI.Resources.Resources.AFTER_FILTER_NOT_UPDATES_AVAILABLE, true, false);
                                        break;

                                case ExtendedApplicableUpdatesData.ScanReturnCodes.ALL_INVENTORIED_RESULTS_REMOVED_BY_FILTERING:
                                        Program.SendMessageToConsole(Torritix.RALTARIO.CLI.Resources.Resources.AFTER_FILTER_NOT_UPDATES_AVAILABLE, true, false);
                                        break;

                                default:
                                        Program.SendMessageToConsole(Resources.Resources.UPDATE_CLI_SVC_SCAN_ERRORRESULTS, true, false);
                                        break;
                        }

                        // The auxiliary flags are shown after the return-code message, whatever
                        // that code was.
                        DisplayAuxiliaryResult(ApplicableUpdatesExtendendScanData);
                }

                /// <summary>
                /// Displays the scan result containing of non zero auxiliary flags
                /// </summary>
                /// <param name="extendedApplicableUpdatesData"></param>
                public void DisplayAuxiliaryResult(ExtendedApplicableUpdatesData extendedApplicableUpdatesData)
                {
                        // The checks run in a fixed order and the first match wins: network, then
                        // security, then FIPS, then platform. For example, data with both
                        // NETWORK_ERROR and SYSTEM_SECURITY_ERROR set prints only the network
                        // message. With no matching flag, nothing is printed.
                        if (extendedApplicableUpdatesData.TestAnyAuxiliaryFlags(ExtendedApplicableUpdatesData.AuxiliaryScanCodes.NETWORK_ERROR))
                        {
                                Program.SendMessageToConsole(Resources.Resources.UPDATE_CLI_SVC_SCAN_RESULTS_CATALOG_DOWNLOAD_FAILED_NETWORK, true, false);
                                return;
                        }

                        if (extendedApplicableUpdatesData.TestAnyAuxiliaryFlags(ExtendedApplicableUpdatesData.AuxiliaryScanCodes.SYSTEM_SECURITY_ERROR))
                        {
                                Program.SendMessageToConsole(Resources.Resources.UPDATE_CLI_SVC_SCAN_RESULTS_CATALOG_DOWNLOAD_FAILED_SEC, true, false);
                                return;
                        }

                        if (extendedApplicableUpdatesData.TestAnyAuxiliaryFlags(ExtendedApplicableUpdatesData.AuxiliaryScanCodes.CATALOG_NOT_SUPPORTED_FIPSMODE))
                        {
                                Program.SendMessageToConsole(Resources.Resources.CLI_SVC_SCAN_RESULTS_FIPS_CATALOG_DETECTED, true, false);
                                return;
                        }
                        // The two catalog flags are joined into one mask, so a single platform
                        // message covers either of them.
                        if (extendedApplicableUpdatesData.TestAnyAuxiliaryFlags(ExtendedApplicableUpdatesData.AuxiliaryScanCodes.INDEX_CATALOG_SYSTEM_NOT_SUPORTED | ExtendedApplicableUpdatesData.AuxiliaryScanCodes.CUSTOM_CATALOG_SYSTEM_NOT_SUPPORTED))
                        {
                                Program.SendMessageToConsole(Resources.Resources.UPDATE_CLI_SVC_SCAN_RESULTS_PLATFORM_NOT_SUPPORTED_MSG, true, false);
                        }
                }

                /// <summary>
                /// Makes a service call to store the custom notification commands in the service
                /// </summary>
                /// <param name="commandsList">list of user given application command lines</param>
                public void StoreCustomNotification(Dictionary<string, string> commandsList)
                {
                        // Hands the caller's command dictionary to the service through
                        // ExecuteClient directly, with no background task, busy flag or callback
                        // as the operations above use.
                        new InstanceHandler(ApplicationInfo)
                             .ExecuteClient(
                                               T =>
                                               T.ExecuteCustomNotificationCommand(commandsList), false);
                }
        }
}
