namespace Torritix.Obviria.Update
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.ServiceModel;
    using Torritix.Obviria.ServiceShell.ServiceModel;
    using Serialize.Linq.Nodes;

    /// <summary>
    /// Update Web Service Contract
    /// </summary>
    [ServiceContract(Namespace = "Torritix.Update")]
    [BindingBehavior(TransferMode.Streamed)]
    public interface IUpdate
    {
        #region Host

        /// <summary>
        /// Initialize Security before portal function
        /// </summary>
        /// <param name="mainModuleName">Module to execute</param>
        /// <param name="initialSequence">Initial sequence</param>
        [OperationContract(Name = "InitSecurity")]
        void InitSecurity(string mainModuleName, long initialSequence);

        /// <summary>
        /// Issue a download activity log request.
        /// </summary>
        /// <param name="applicationInfo">Application Information for authorization.</param>
        /// <param name="timeRange">Timerange over which to download.</param>
        /// <param name="language">Language to download.</param>
        /// <param name="logFormat">Format of the log: Adr/Xml.</param>
        /// <param name="packageType">Type of the package: Plain/Zipped.</param>
        /// <returns>Requested log.</returns>
        [OperationContract(Name = "GetActivityLog")]
        Stream GetActivityLog(ApplicationInfo applicationInfo, TimeRange timeRange, Language language, LogFormat logFormat = LogFormat.Xml, PackageType packageType = PackageType.Plain);

        /// <summary>
        /// Gets the log file as ZIP
        /// </summary>
        /// <param name="packageType">Plain ar Zipped</param>
        /// <returns>Log file as ZIP</returns>
        [OperationContract(Name = "GetLogPackage")]
        Stream GetLogPackage(PackageType packageType = PackageType.Zipped);

        /// <summary>
        /// Issue an inventory request.
        /// </summary>
        /// <param name="applicationInfo">Application Information for authorization.</param>
        /// <returns>The operation identifier.</returns>
        [OperationContract(Name = "GetInventoryData")]
        Guid GetInventoryData(ApplicationInfo applicationInfo);

        /// <summary>
        /// Reports history of updates.
        /// </summary>
        /// <param name="applicationInfo">application information</param>
        /// <returns>CSV report.</returns>
        [OperationContract(Name = "GetUpdateHistory")]
        Stream GetUpdateHistory(ApplicationInfo applicationInfo);

        /// <summary>
        /// Retrieves time of last successful check.
        /// </summary>
        /// <param name="applicationInfo">application information</param>
        /// <returns>Last check date/time.</returns>
        [OperationContract(Name = "GetLastCheck")]
        DateTime GetLastCheck(ApplicationInfo applicationInfo);

        /// <summary>
        /// Retrieves time of last successful update.
        /// </summary>
        /// <param name="applicationInfo">application information</param>
        /// <returns>Last update date/time.</returns>
        [OperationContract(Name = "GetLastUpdate")]
        DateTime GetLastUpdate(ApplicationInfo applicationInfo);

        /// <summary>
        /// Issue a scan request for applicable updates.
        /// </summary>
        /// <param name="applicationInfo">Application Information for authorization.</param>
        /// <param name="filter">Filter to apply to the scanned updates.</param>
        /// <param name="proxyInfo">The proxy to use to issue the request.</param>
        /// <param name="catalogLocation">The location of the update catalog.</param>
        /// <param name="extendedParameters">The catalog to use to scan for updates.</param>
        /// <param name="extendedResults">Whether or not to include extended results.</param>
        /// <param name="overrideState">Whether or not to allow the operation to proceed despite update state flags</param>
        /// <returns>The operation identifier.</returns>
        [OperationContract(Name = "GetApplicableUpdatesData")]
        Guid GetApplicableUpdatesData(ApplicationInfo applicationInfo, ExpressionNode filter = null, ProxyInfo proxyInfo = null, Uri catalogLocation = null, Dictionary<string, object> extendedParameters = null, bool extendedResults = false, bool overrideState = false);

        /// <summary>
        /// Issue a scan request for Mandatory updates.
        /// </summary>
        /// <param name="applicationInfo">Application Information for authorization.</param>
        /// <param name="proxyInfo">The proxy to use to issue the request.</param>
        /// <param name="extendedParameters">The catalog to use to scan for updates.</param>
        /// <returns>The operation identifier.</returns>
        [OperationContract(Name = "GetMandatoryUpdatesData")]
        Guid GetMandatoryUpdatesData(ApplicationInfo applicationInfo, ProxyInfo proxyInfo = null, Dictionary<string, object> extendedParameters = null);

        /// <summary>
        /// Issue a scan request for applicable updates.
        /// </summary>
        /// <param name="applicationInfo">Application Information for authorization.</param>
        /// <param name="filter">Filter to apply to the scanned updates.</param>
        /// <param name="proxyInfo">The proxy to use to issue the request.</param>
        /// <param name="catalogLocation">The location of the update catalog.</param>
        /// <returns>The operation identifier.</returns>
        [OperationContract(Name = "GetApplicableUpdatesDataWithISV")]
        Guid GetApplicableUpdatesIncludeIsvIgnoreData(ApplicationInfo applicationInfo, ExpressionNode filter = null, ProxyInfo proxyInfo = null, Uri catalogLocation = null);

        /// <summary>
        /// Issue a scan request for locked ISV updates.
        /// </summary>
        /// <param name="applicationInfo">Application information for authorization.</param>
        /// <param name="proxyInfo">The proxy to use to issue the request.</param>
        /// <returns>The operation identifier.</returns>
        [OperationContract(Name = "GetApplicableISVUpdatesData")]
        Guid GetApplicableISVUpdatesData(ApplicationInfo applicationInfo, ProxyInfo proxyInfo = null);

        /// <summary>
        /// Issue a download request for specified applicable updates.
        /// </summary>
        /// <param name="applicationInfo">Application Information for authorization.</param>
        /// <param name="updateComponents">The updates to download.</param>
        /// <param name="proxyInfo">The proxy to use to issue the request.</param>
        /// <param name="catalogLocation">The location of the update catalog.</param>
        /// <param name="extendedParameters">The extended parameters to use to download.</param>
        /// <returns>The operation identifier.</returns>
        [OperationContract(Name = "DownloadUpdates")]
        Guid DownloadUpdates(ApplicationInfo applicationInfo, List<TorritixUpdatePackageInfo> updateComponents, ProxyInfo proxyInfo = null, Uri catalogLocation = null, Dictionary<string, object> extendedParameters = null);

        /// <summary>
        /// Issue an applicable update request.
        /// </summary>
        /// <param name="applicationInfo">Application Information for authorization.</param>
        /// <param name="updateComponents">The updates to apply.</param>
        /// <param name="rebootConsent">True if user consents to reboot and this step is needed.</param>
        /// <param name="proxyInfo">The proxy to use to issue the request.</param>
        /// <param name="catalogLocation">The location of the update catalog.</param>
        /// <param name="extendedParameters">The extended parameters to use to apply.</param>
        /// <param name="overrideState">Whether or not to allow the operation to proceed despite update state flags</param>
        /// <param name="extendedResults">Whether to apply in the background and allow extended results</param>
        /// <returns>The operation identifier.</returns>
        [OperationContract(Name = "ApplyUpdates")]
        Guid ApplyUpdates(ApplicationInfo applicationInfo, List<TorritixUpdatePackageInfo> updateComponents, bool rebootConsent = false, ProxyInfo proxyInfo = null, Uri catalogLocation = null, Dictionary<string, object> extendedParameters = null, bool overrideState = false, bool extendedResults = false);

        /// <summary>
        /// Issue an applicable update request.
        /// </summary>
        /// <param name="applicationInfo">Application Information for authorization.</param>
        /// <param name="rebootConsent">True if user consents to reboot and this step is needed.</param>
        /// <param name="proxyInfo">The proxy to use to issue the request.</param>
        /// <param name="cabFilePath">CAB file path.</param>
        /// <returns>The operation identifier.</returns>
        [OperationContract(Name = "ApplyDriverRestore")]
        Guid ApplyDriverRestore(ApplicationInfo applicationInfo, bool rebootConsent = false, ProxyInfo proxyInfo = null, Uri cabFilePath = null);

        /// <summary>
        /// Issue an applicable update request.
        /// </summary>
        /// <param name="applicationInfo">Application Information for authorization.</param>
        /// <param name="rebootConsent">True if user consents to reboot and this step is needed.</param>
        /// <param name="proxyInfo">The proxy to use to issue the request.</param>
        /// <param name="cabFilePath">CAB file path.</param>
        /// <param name="extendedParameters">Extended Parameters</param>
        /// <returns>The operation identifier.</returns>
        [OperationContract(Name = "ApplyDriverRestoreExtParams")]
        Guid ApplyDriverRestoreExtParams(ApplicationInfo applicationInfo, bool rebootConsent = false, ProxyInfo proxyInfo = null, Uri cabFilePath = null, Dictionary<string, object> extendedParameters = null);

        /// <summary>
        /// Issue an applicable update request.
        /// </summary>
        /// <param name="applicationInfo">Application Information for authorization.</param>
        /// <param name="updateComponents">The ISV cocmponents to apply and lock.</param>
        /// <param name="rebootConsent">True if user consents to reboot and this step is needed.</param>
        /// <param name="proxyInfo">The proxy to use to issue the request.</param>
        /// <returns>The operation identifier.</returns>
        [OperationContract(Name = "ApplyAndLockISVUpdates")]
        Guid ApplyAndLockISVUpdates(ApplicationInfo applicationInfo, List<IsvDevice> updateComponents, bool rebootConsent = false, ProxyInfo proxyInfo = null);

        /// <summary>
        ///     Determines if there are update packages pending installation in the staging area.
        /// </summary>
        /// <param name="applicationInfo">The application information.</param>
        /// <returns>Pending Install Update Data</returns>
        [OperationContract(Name = "GetPendingInstallUpdates")]
        PendingInstallUpdatesData GetPendingInstallUpdates(ApplicationInfo applicationInfo);

        /// <summary>
        /// Gets the ISV Locks
        /// </summary>
        /// <returns>ISV Locks</returns>
        [OperationContract(Name = "ISVComponent")]
        List<ISVComponent> GetISVLocks();

        /// <summary>
        /// Unlocks ISV Component
        /// </summary>
        /// <param name="isvComponent">ISV Component to unlock</param>
        [OperationContract(Name = "UnlockISVComponent")]
        void UnlockISVComponent(ISVComponent isvComponent);

        /// <summary>
        /// Unlocks all isv components.
        /// </summary>
        [OperationContract(Name = "UnlockAllISVComponents")]
        void UnlockAllISVComponents();

        /// <summary>
        /// Get current operation progress.
        /// </summary>
        /// <returns>Operation progress.</returns>
        [OperationContract(Name = "GetCurrentOperationProgress")]
        OperationProgress GetCurrentOperationProgress();

        /// <summary>
        /// Get operation progress for specified operation.
        /// </summary>
        /// <param name="operationId">The operation identifier.</param>
        /// <returns>Operation result.</returns>
        [OperationContract(Name = "GetOperationProgress")]
        OperationProgress GetOperationProgress(Guid operationId);

        /// <summary>
        /// Get current operation request.
        /// </summary>
        /// <returns>Operation request.</returns>
        [OperationContract(Name = "GetCurrentOperationRequest")]
        OperationRequest GetCurrentOperationRequest();

        /// <summary>
        /// Get result for specified operation.
        /// </summary>
        /// <param name="operationId">The operation identifier.</param>
        /// <returns>Operation result.</returns>
        [OperationContract(Name = "GetOperationResult")]
        OperationResult GetOperationResult(Guid operationId);

        /// <summary>
        /// Cancel the current operation.
        /// </summary>
        /// <param name="applicationInfo">Application information.</param>
        [OperationContract(Name = "CancelCurrentOperation")]
        void CancelCurrentOperation(ApplicationInfo applicationInfo);

        /// <summary>
        /// Outbound reachability test.
        /// </summary>
        /// <param name="applicationInfo">Application information for authorization.</param>
        /// <param name="proxyInfo">Proxy information.</param>
        /// <returns>The operation identifier.</returns>
        [OperationContract(Name = "IsTorritixCatalogSupported")]
        Guid IsTorritixCatalogSupported(ApplicationInfo applicationInfo, ProxyInfo proxyInfo);

        /// <summary>
        /// Set active if the option to periodically check for updates
        /// </summary>
        /// <param name="active">Determines to defer or not</param>
        [OperationContract(Name = "SetScheduledActionState")]
        void SetScheduledActionState(bool active);

        /// <summary>
        /// Gets a list of component names (names of packages) currently installed on the system
        /// </summary>
        /// <param name="applicationInfo">Application information for authorization.</param>
        /// <returns>List of component names currently installed</returns>
        [OperationContract(Name = "GetInstalledComponentList")]
        List<string> GetInstalledComponentList(ApplicationInfo applicationInfo);

        /// <summary>
        /// Execute the custom notification commands defined in Host Configuration
        /// </summary>
        /// <param name="commandsList">Custom notification commands defined in host configuration</param>
        [OperationContract(Name = "ExecuteCustomNotificationCommand")]
        void ExecuteCustomNotificationCommand(Dictionary<string, string> commandsList);

        /// <summary>
        /// Gather Custom Notification app details qap
        /// </summary>
        /// <returns>QAP instance for custom notification notifier app</returns>
        [OperationContract(Name = "GetCustomNotificationDetails")]
        CustomNotificationXML GetCustomNotificationDetails();

        /// <summary>
        /// This method registers with the SelfUpdate DUP installation process. 
        /// The Execution of the operation will not return a file lock and instead allow 
        /// a Self Update DUP to apply using the files known to be in memory.
        /// </summary>
        /// <param name="applicationInfo">Application Information for authorization.</param>
        /// <param name="client">Registration Information which includes a callback to the calling process</param>
        /// <returns>Boolean value confirming if the callback has been registered.</returns>
        [OperationContract(Name = "RegisterForSelfUpdate")]
        bool RegisterForSelfUpdate(ApplicationInfo applicationInfo, SelfUpdateClient client);

        /// <summary>
        /// This method unregisters from the SelfUpdate DUP installation process.
        /// </summary>
        /// <param name="applicationInfo">Application Information for authorization.</param>
        /// <param name="componentId">The ID from the manifest.xml for the component that should be unregistered.</param>
        /// <returns>Boolean value confirming if the callback has been unregistered.</returns>
        [OperationContract(Name = "UnRegisterForSelfUpdate")]
        bool UnRegisterForSelfUpdate(ApplicationInfo applicationInfo, string componentId);

        #endregion Host
    }
}
