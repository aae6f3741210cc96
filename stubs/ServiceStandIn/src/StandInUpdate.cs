/*
 * Stand-in for the update contract of the Torritix client management service: operations run one at
 * a time on a worker thread, the client follows them by their Guid (progress, result, cancel) and
 * the service state reads busy while one runs. Members no job of this program reaches throw
 * NotSupportedException.
 */
namespace Torritix.Obviria.ServiceStandIn
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Threading.Tasks;
    using Serialize.Linq.Nodes;
    using Torritix.Obviria.Configuration;
    using Torritix.Obviria.Update;

    /// <summary>
    /// IUpdate of the stand-in service.
    /// </summary>
    internal sealed class StandInUpdate : IUpdate
    {
        #region Constants

        private const string HEADING = "-heading";
        private const string BODY = "-body";
        private const string TIMESTAMP = "-timestamp";

        #endregion

        #region Fields

        private readonly object _Lock = new object();
        private readonly Dictionary<Guid, StandInOperation> _Operations = new Dictionary<Guid, StandInOperation>();
        private readonly StandInService _Service;
        private StandInOperation _Current;

        #endregion

        #region Constructors

        /// <summary>
        /// Creates the contract of the given service.
        /// </summary>
        public StandInUpdate(StandInService service)
        {
            _Service = service;
        }

        #endregion

        #region Host

        /// <summary>
        /// Nothing to set up in process.
        /// </summary>
        public void InitSecurity(string mainModuleName, long initialSequence)
        {
        }

        /// <summary>
        /// Starts a scan of the machine against the catalog.
        /// </summary>
        public Guid GetApplicableUpdatesData(ApplicationInfo applicationInfo, ExpressionNode filter = null, ProxyInfo proxyInfo = null, Uri catalogLocation = null, Dictionary<string, object> extendedParameters = null, bool extendedResults = false, bool overrideState = false)
        {
            return Start(operation => new StandInScan(_Service, filter, catalogLocation, extendedParameters).Run(operation));
        }

        /// <summary>
        /// Starts installing the given updates.
        /// </summary>
        public Guid ApplyUpdates(ApplicationInfo applicationInfo, List<TorritixUpdatePackageInfo> updateComponents, bool rebootConsent = false, ProxyInfo proxyInfo = null, Uri catalogLocation = null, Dictionary<string, object> extendedParameters = null, bool overrideState = false, bool extendedResults = false)
        {
            return Start(operation => new StandInApply(_Service, updateComponents, extendedParameters).Run(operation));
        }

        /// <summary>
        /// Starts installing the base drivers of a driver library.
        /// </summary>
        public Guid ApplyDriverRestoreExtParams(ApplicationInfo applicationInfo, bool rebootConsent = false, ProxyInfo proxyInfo = null, Uri cabFilePath = null, Dictionary<string, object> extendedParameters = null)
        {
            return Start(operation => new StandInDriverRestore(_Service, cabFilePath).Run(operation));
        }

        /// <summary>
        /// Not served by the stand-in.
        /// </summary>
        public OperationProgress GetCurrentOperationProgress() => throw new NotSupportedException();

        /// <summary>
        /// Progress of the given operation.
        /// </summary>
        public OperationProgress GetOperationProgress(Guid operationId)
        {
            lock (_Lock)
            {
                return _Operations[operationId].GetProgress();
            }
        }

        /// <summary>
        /// Result of the given operation; throws its error instead when it ended with one.
        /// </summary>
        public OperationResult GetOperationResult(Guid operationId)
        {
            lock (_Lock)
            {
                return _Operations[operationId].GetResult();
            }
        }

        /// <summary>
        /// Makes the running operation end canceled.
        /// </summary>
        public void CancelCurrentOperation(ApplicationInfo applicationInfo)
        {
            lock (_Lock)
            {
                _Current?.Cancel();
            }
        }

        /// <summary>
        /// Stores the custom notification (heading, body, timestamp) in the state file.
        /// </summary>
        public void ExecuteCustomNotificationCommand(Dictionary<string, string> commandsList)
        {
            _Service.Machine.StoreCustomNotification(commandsList[HEADING], commandsList[BODY], commandsList[TIMESTAMP]);
        }

        /// <summary>
        /// The stored custom notification, or null when none was stored.
        /// </summary>
        public CustomNotificationXML GetCustomNotificationDetails()
        {
            var stored = _Service.Machine.GetCustomNotification();
            if (stored == null)
            {
                return null;
            }

            return new CustomNotificationXML
            {
                heading = (string)stored.Attribute("heading"),
                body = (string)stored.Attribute("body"),
                timestamp = (string)stored.Attribute("timestamp"),
            };
        }

        /// <summary>
        /// Not served by the stand-in.
        /// </summary>
        public Stream GetActivityLog(ApplicationInfo applicationInfo, TimeRange timeRange, Language language, LogFormat logFormat = LogFormat.Xml, PackageType packageType = PackageType.Plain) => throw new NotSupportedException();

        /// <summary>
        /// Not served by the stand-in.
        /// </summary>
        public Stream GetLogPackage(PackageType packageType = PackageType.Zipped) => throw new NotSupportedException();

        /// <summary>
        /// Not served by the stand-in.
        /// </summary>
        public Guid GetInventoryData(ApplicationInfo applicationInfo) => throw new NotSupportedException();

        /// <summary>
        /// Not served by the stand-in.
        /// </summary>
        public Stream GetUpdateHistory(ApplicationInfo applicationInfo) => throw new NotSupportedException();

        /// <summary>
        /// Not served by the stand-in.
        /// </summary>
        public DateTime GetLastCheck(ApplicationInfo applicationInfo) => throw new NotSupportedException();

        /// <summary>
        /// Not served by the stand-in.
        /// </summary>
        public DateTime GetLastUpdate(ApplicationInfo applicationInfo) => throw new NotSupportedException();

        /// <summary>
        /// Not served by the stand-in.
        /// </summary>
        public Guid GetMandatoryUpdatesData(ApplicationInfo applicationInfo, ProxyInfo proxyInfo = null, Dictionary<string, object> extendedParameters = null) => throw new NotSupportedException();

        /// <summary>
        /// Not served by the stand-in.
        /// </summary>
        public Guid GetApplicableUpdatesIncludeIsvIgnoreData(ApplicationInfo applicationInfo, ExpressionNode filter = null, ProxyInfo proxyInfo = null, Uri catalogLocation = null) => throw new NotSupportedException();

        /// <summary>
        /// Not served by the stand-in.
        /// </summary>
        public Guid GetApplicableISVUpdatesData(ApplicationInfo applicationInfo, ProxyInfo proxyInfo = null) => throw new NotSupportedException();

        /// <summary>
        /// Not served by the stand-in.
        /// </summary>
        public Guid DownloadUpdates(ApplicationInfo applicationInfo, List<TorritixUpdatePackageInfo> updateComponents, ProxyInfo proxyInfo = null, Uri catalogLocation = null, Dictionary<string, object> extendedParameters = null) => throw new NotSupportedException();

        /// <summary>
        /// Not served by the stand-in.
        /// </summary>
        public Guid ApplyDriverRestore(ApplicationInfo applicationInfo, bool rebootConsent = false, ProxyInfo proxyInfo = null, Uri cabFilePath = null) => throw new NotSupportedException();

        /// <summary>
        /// Not served by the stand-in.
        /// </summary>
        public Guid ApplyAndLockISVUpdates(ApplicationInfo applicationInfo, List<IsvDevice> updateComponents, bool rebootConsent = false, ProxyInfo proxyInfo = null) => throw new NotSupportedException();

        /// <summary>
        /// Not served by the stand-in.
        /// </summary>
        public PendingInstallUpdatesData GetPendingInstallUpdates(ApplicationInfo applicationInfo) => throw new NotSupportedException();

        /// <summary>
        /// Not served by the stand-in.
        /// </summary>
        public List<ISVComponent> GetISVLocks() => throw new NotSupportedException();

        /// <summary>
        /// Not served by the stand-in.
        /// </summary>
        public void UnlockISVComponent(ISVComponent isvComponent) => throw new NotSupportedException();

        /// <summary>
        /// Not served by the stand-in.
        /// </summary>
        public void UnlockAllISVComponents() => throw new NotSupportedException();

        /// <summary>
        /// Not served by the stand-in.
        /// </summary>
        public OperationRequest GetCurrentOperationRequest() => throw new NotSupportedException();

        /// <summary>
        /// Not served by the stand-in.
        /// </summary>
        public Guid IsTorritixCatalogSupported(ApplicationInfo applicationInfo, ProxyInfo proxyInfo) => throw new NotSupportedException();

        /// <summary>
        /// Not served by the stand-in.
        /// </summary>
        public void SetScheduledActionState(bool active) => throw new NotSupportedException();

        /// <summary>
        /// Not served by the stand-in.
        /// </summary>
        public List<string> GetInstalledComponentList(ApplicationInfo applicationInfo) => throw new NotSupportedException();

        /// <summary>
        /// Not served by the stand-in.
        /// </summary>
        public bool RegisterForSelfUpdate(ApplicationInfo applicationInfo, SelfUpdateClient client) => throw new NotSupportedException();

        /// <summary>
        /// Not served by the stand-in.
        /// </summary>
        public bool UnRegisterForSelfUpdate(ApplicationInfo applicationInfo, string componentId) => throw new NotSupportedException();

        #endregion

        #region Operations

        /// <summary>
        /// Starts the worker as the service's one running operation; the service reads busy until
        /// it ends. Another operation asked meanwhile fails with ServiceBusyException.
        /// </summary>
        private Guid Start(Func<StandInOperation, OperationResult> work)
        {
            StandInOperation operation;
            lock (_Lock)
            {
                if (_Current != null && !_Current.IsEnded)
                {
                    throw StandInOperation.ToFault(new ServiceBusyException("Another operation is in progress."));
                }

                operation = new StandInOperation();
                _Operations.Add(operation.Id, operation);
                _Current = operation;
                _Service.PublishState(ServiceStateMonitor.ServiceStates.Busy);
            }

            Task.Factory.StartNew(() =>
            {
                OperationResult result = null;
                Exception error = null;
                try
                {
                    result = work(operation);
                }
                catch (Exception ex)
                {
                    error = ex;
                }

                // Available is published before the operation reads as ended, so the client sees
                // the service idle when it fetches the result.
                _Service.PublishState(ServiceStateMonitor.ServiceStates.Available);
                operation.End(result, error);
            }, TaskCreationOptions.LongRunning);

            return operation.Id;
        }

        #endregion
    }
}
