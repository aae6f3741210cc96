/*
 * Client side of the update service for the applications. Each operation is started on the
 * service, which answers with an operation id; the client then polls the operation's progress,
 * reports every snapshot to the caller's IProgress, asks the service to cancel once the caller's
 * token is canceled, and when the progress says the operation has ended it returns the operation's
 * result. Errors and cancellation come from GetOperationResult, so they end the returned task.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using Serialize.Linq.Extensions;
using Torritix.Obviria.ServiceShell.Core;
using Torritix.Obviria.Update;

namespace Torritix.Obviria.UpdateClient
{
    /// <summary>
    /// Runs update operations on the update service for one application.
    /// </summary>
    public class UpdateClient : IDisposable
    {
        private const string UPDATE_PRINCIPAL = "Update.Principal";
        private const int POLL_INTERVAL_MILLISECONDS = 200;

        private readonly ApplicationInfo _ApplicationInfo;
        private readonly IDisposable _Connection;
        private readonly IUpdate _Service;

        /// <summary>
        /// Connects to the update service for the application.
        /// </summary>
        public UpdateClient(ApplicationInfo applicationInfo)
        {
            _ApplicationInfo = applicationInfo;
            _Connection = ServiceFactoryPool.Get(UPDATE_PRINCIPAL).Create(out _Service);
        }

        #region operations

        /// <summary>
        /// Scans for the updates that apply to the system and pass the filter.
        /// </summary>
        public async Task<ExtendedApplicableUpdatesData> GetApplicableUpdatesDataAsync(CancellationToken cancellationToken, IProgress<OperationProgress> progress,
            Expression<Predicate<SoftwareComponentFilter>> filter, ProxyInfo proxyInfo, Uri catalogLocation, Dictionary<string, object> extendedParameters)
        {
            Guid operationId = _Service.GetApplicableUpdatesData(_ApplicationInfo, filter == null ? null : filter.ToExpressionNode(), proxyInfo,
                catalogLocation, extendedParameters, true);
            return (ExtendedApplicableUpdatesData)await WaitForResultAsync(operationId, cancellationToken, progress).ConfigureAwait(false);
        }

        /// <summary>
        /// Downloads and installs the updates.
        /// </summary>
        public async Task<ExtendedUpdatesApplyResult> ApplyUpdatesAsync(List<TorritixUpdatePackageInfo> updateComponents, CancellationToken cancellationToken,
            bool rebootConsent, IProgress<OperationProgress> progress, ProxyInfo proxyInfo, Uri catalogLocation, Dictionary<string, object> extendedParameters)
        {
            Guid operationId = _Service.ApplyUpdates(_ApplicationInfo, updateComponents, rebootConsent, proxyInfo, catalogLocation, extendedParameters, false, true);
            return (ExtendedUpdatesApplyResult)await WaitForResultAsync(operationId, cancellationToken, progress).ConfigureAwait(false);
        }

        /// <summary>
        /// Installs the base drivers of a driver library.
        /// </summary>
        public async Task<DriverRestoreApplyResult> ApplyDriverRestoreExtParamsAsync(CancellationToken cancellationToken, IProgress<OperationProgress> progress,
            bool rebootConsent, ProxyInfo proxyInfo, Uri cabFilePath, Dictionary<string, object> extendedParameters)
        {
            Guid operationId = _Service.ApplyDriverRestoreExtParams(_ApplicationInfo, rebootConsent, proxyInfo, cabFilePath, extendedParameters);
            return (DriverRestoreApplyResult)await WaitForResultAsync(operationId, cancellationToken, progress).ConfigureAwait(false);
        }

        /// <summary>
        /// Asks the service to cancel the operation it is running.
        /// </summary>
        public void CancelCurrentOperation()
        {
            _Service.CancelCurrentOperation(_ApplicationInfo);
        }

        /// <summary>
        /// Passes the custom notification commands to the service.
        /// </summary>
        public void ExecuteCustomNotificationCommand(Dictionary<string, string> commandsList)
        {
            _Service.ExecuteCustomNotificationCommand(commandsList);
        }

        #endregion operations

        /// <summary>
        /// Reports the operation's progress until it has completed, faulted or been canceled, then
        /// returns its result. The service is asked to cancel once, when the token is canceled.
        /// </summary>
        private async Task<OperationResult> WaitForResultAsync(Guid operationId, CancellationToken cancellationToken, IProgress<OperationProgress> progress)
        {
            bool cancelRequested = false;
            while (true)
            {
                OperationProgress status = _Service.GetOperationProgress(operationId);
                progress?.Report(status);
                if (status.IsCompleted || status.IsFaulted || status.IsCanceled)
                {
                    break;
                }

                if (cancellationToken.IsCancellationRequested && !cancelRequested)
                {
                    CancelCurrentOperation();
                    cancelRequested = true;
                }

                await Task.Delay(POLL_INTERVAL_MILLISECONDS).ConfigureAwait(false);
            }

            return _Service.GetOperationResult(operationId);
        }

        /// <summary>
        /// Closes the connection to the service.
        /// </summary>
        public void Dispose()
        {
            _Connection.Dispose();
        }
    }
}
