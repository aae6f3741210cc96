/*
 * Checks UpdateClient's applicable-updates scan when its cancellation token is already canceled,
 * with FakeUpdate answering as the IUpdate service. A new application domain gets a configuration
 * file that maps Update.Principal to FakeUpdateFactory, which hands the client one shared
 * FakeUpdate per domain. ScanInDomain records each progress report's CurrentItem, then either the
 * scan's return code or the type of the exception the task ends with. It passes that string back
 * through the domain's data slots.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Serialize.Linq.Nodes;
using Torritix.Obviria.ServiceShell.Configuration;
using Torritix.Obviria.ServiceShell.Core;
using Torritix.Obviria.Update;
using Torritix.Obviria.UpdateClient;
using Xunit;

namespace Torritix.Tests
{
    /// <summary>
    /// UpdateClient against a scripted IUpdate, registered for "Update.Principal" in the
    /// configuration file of an application domain of its own.
    /// </summary>
    public class UpdateClientTests
    {
        /// <summary>
        /// The '+' in the type name is the CLR form for FakeUpdateFactory nested inside
        /// UpdateClientTests.
        /// </summary>
        private const string CONFIG = "<configuration><appSettings><add key=\"Update.Principal\" value=\"Torritix.Tests.UpdateClientTests+FakeUpdateFactory, Torritix.Tests\" /></appSettings></configuration>";

        [Fact]
        public void CanceledTokenCancelsTheOperationAndEndsWithCancellationException()
        {
            // Progress items joined by spaces, then ' | ', then the outcome: both polls are
            // reported before the task faults with the cancellation exception.
            Assert.Equal("1 2 | UpdateOperationCancellationException", Scan());
        }

        private static string Scan()
        {
            string config = Path.GetTempFileName();
            File.WriteAllText(config, CONFIG);
            // The new domain has its own static state, so FakeUpdateFactory's shared FakeUpdate
            // starts with no polls and no cancel request.
            AppDomain domain = AppDomain.CreateDomain("UpdateClientTests", null,
                new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = config });
            try
            {
                domain.DoCallBack(ScanInDomain);
                return (string)domain.GetData("outcome");
            }
            finally
            {
                // Reached even when the callback throws, so the domain is unloaded and the config
                // file removed.
                AppDomain.Unload(domain);
                File.Delete(config);
            }
        }

        private static void ScanInDomain()
        {
            var progress = new ProgressLog();
            string outcome;
            using (var tokenSource = new CancellationTokenSource())
            using (var client = new UpdateClient(ClientApplicationInfo.GetRALTARIOAppInfo()))
            {
                // Canceled before the call, so the token is already set when the scan begins.
                tokenSource.Cancel();
                try
                {
                    // .Result waits for the task, and a faulted task throws AggregateException,
                    // which is caught below. A scan that succeeded would record the return code
                    // instead, and that would not match the expected outcome.
                    outcome = client.GetApplicableUpdatesDataAsync(tokenSource.Token, progress, Filters.BiosComponentType, null, null, null).Result.GetReturnCode().ToString();
                }
                catch (AggregateException ae)
                {
                    // Keeps only the inner exception's type name, which the test compares as text.
                    outcome = ae.InnerException.GetType().Name;
                }
            }

            // Only a plain string crosses the domain boundary: the progress items first, then the
            // outcome.
            AppDomain.CurrentDomain.SetData("outcome", string.Join(" ", progress.Items) + " | " + outcome);
        }

        /// <summary>
        /// Records the CurrentItem of each report in the order Report is called.
        /// </summary>
        private sealed class ProgressLog : IProgress<OperationProgress>
        {
            public readonly List<int> Items = new List<int>();

            public void Report(OperationProgress value)
            {
                Items.Add(value.CurrentItem);
            }
        }

        private sealed class FakeUpdateFactory : IServiceFactory
        {
            /// <summary>
            /// One instance per application domain, so every Create call returns the same
            /// FakeUpdate, and its poll count and cancel flag carry across calls.
            /// </summary>
            private static readonly FakeUpdate _Service = new FakeUpdate();

            public IDisposable Create<T>(out T contract)
            {
                // The cast through object lets the generic method return the FakeUpdate for any T;
                // a T that FakeUpdate does not implement throws InvalidCastException.
                contract = (T)(object)_Service;
                // The caller gets a new CancellationTokenSource as the IDisposable for the created
                // contract.
                return new CancellationTokenSource();
            }
        }

        /// <summary>
        /// A scan that ends on the second poll, canceled at that point when asked before.
        /// </summary>
        private sealed class FakeUpdate : IUpdate
        {
            /// <summary>
            /// _Polls counts GetOperationProgress calls and supplies CurrentItem; _CancelRequested
            /// is set by CancelCurrentOperation and never cleared.
            /// </summary>
            private int _Polls;
            private bool _CancelRequested;

            public Guid GetApplicableUpdatesData(ApplicationInfo applicationInfo, ExpressionNode filter = null, ProxyInfo proxyInfo = null, Uri catalogLocation = null, Dictionary<string, object> extendedParameters = null, bool extendedResults = false, bool overrideState = false)
            {
                // The filter arrives as a serialized ExpressionNode and is turned back into a
                // predicate expression before the comparison; if the check fails,
                // ArgumentException is thrown.
                if (filter.ToExpression<Predicate<SoftwareComponentFilter>>() != Filters.BiosComponentType)
                {
                    throw new ArgumentException("The filter did not reach the service.");
                }

                // A new id on each call; the other members here ignore the operation id they are
                // given.
                return Guid.NewGuid();
            }

            public void CancelCurrentOperation(ApplicationInfo applicationInfo)
            {
                _CancelRequested = true;
            }

            public OperationProgress GetOperationProgress(Guid operationId)
            {
                _Polls++;
                // Reports item _Polls of 2. With cancel requested before the first poll, poll 1
                // gives item 1 with only the third flag set, and poll 2 gives item 2 with the
                // third and fourth flags set. Without a cancel request, poll 2 sets only the first
                // flag. A third poll would report item 3 with the first and fourth flags false.
                return new OperationProgress(ProgressStage.Scanning, 0, _Polls, 2, null, 0, 0,
                    _Polls == 2 && !_CancelRequested, false, _CancelRequested, _Polls == 2 && _CancelRequested);
            }

            public OperationResult GetOperationResult(Guid operationId)
            {
                // After a cancel request, every call throws UpdateOperationCancellationException.
                if (_CancelRequested)
                {
                    throw new UpdateOperationCancellationException();
                }

                // Without a cancel request, an empty extended result marked NO_AVAILABLE_CATALOG
                // is returned.
                var data = ExtendedApplicableUpdatesData.CreateEmptyExtendedApplicableUpdatesData();
                data.SetScanResultCode(ExtendedApplicableUpdatesData.ScanReturnCodes.NO_AVAILABLE_CATALOG);
                return data;
            }

            /// <summary>
            /// Each member from here down throws NotSupportedException, so a scan that calls any of
            /// them fails instead of going on.
            /// </summary>
            public void InitSecurity(string mainModuleName, long initialSequence) => throw new NotSupportedException();
            public Stream GetActivityLog(ApplicationInfo applicationInfo, TimeRange timeRange, Language language, LogFormat logFormat, PackageType packageType) => throw new NotSupportedException();
            public Stream GetLogPackage(PackageType packageType) => throw new NotSupportedException();
            public Guid GetInventoryData(ApplicationInfo applicationInfo) => throw new NotSupportedException();
            public Stream GetUpdateHistory(ApplicationInfo applicationInfo) => throw new NotSupportedException();
            public DateTime GetLastCheck(ApplicationInfo applicationInfo) => throw new NotSupportedException();
            public DateTime GetLastUpdate(ApplicationInfo applicationInfo) => throw new NotSupportedException();
            public Guid GetMandatoryUpdatesData(ApplicationInfo applicationInfo, ProxyInfo proxyInfo, Dictionary<string, object> extendedParameters) => throw new NotSupportedException();
            public Guid GetApplicableUpdatesIncludeIsvIgnoreData(ApplicationInfo applicationInfo, ExpressionNode filter, ProxyInfo proxyInfo, Uri catalogLocation) => throw new NotSupportedException();
            public Guid GetApplicableISVUpdatesData(ApplicationInfo applicationInfo, ProxyInfo proxyInfo) => throw new NotSupportedException();
            public Guid DownloadUpdates(ApplicationInfo applicationInfo, List<TorritixUpdatePackageInfo> updateComponents, ProxyInfo proxyInfo, Uri catalogLocation, Dictionary<string, object> extendedParameters) => throw new NotSupportedException();
            public Guid ApplyUpdates(ApplicationInfo applicationInfo, List<TorritixUpdatePackageInfo> updateComponents, bool rebootConsent, ProxyInfo proxyInfo, Uri catalogLocation, Dictionary<string, object> extendedParameters, bool overrideState, bool extendedResults) => throw new NotSupportedException();
            public Guid ApplyDriverRestore(ApplicationInfo applicationInfo, bool rebootConsent, ProxyInfo proxyInfo, Uri cabFilePath) => throw new NotSupportedException();
            public Guid ApplyDriverRestoreExtParams(ApplicationInfo applicationInfo, bool rebootConsent, ProxyInfo proxyInfo, Uri cabFilePath, Dictionary<string, object> extendedParameters) => throw new NotSupportedException();
            public Guid ApplyAndLockISVUpdates(ApplicationInfo applicationInfo, List<IsvDevice> updateComponents, bool rebootConsent, ProxyInfo proxyInfo) => throw new NotSupportedException();
            public PendingInstallUpdatesData GetPendingInstallUpdates(ApplicationInfo applicationInfo) => throw new NotSupportedException();
            public List<ISVComponent> GetISVLocks() => throw new NotSupportedException();
            public void UnlockISVComponent(ISVComponent isvComponent) => throw new NotSupportedException();
            public void UnlockAllISVComponents() => throw new NotSupportedException();
            public OperationProgress GetCurrentOperationProgress() => throw new NotSupportedException();
            public OperationRequest GetCurrentOperationRequest() => throw new NotSupportedException();
            public Guid IsTorritixCatalogSupported(ApplicationInfo applicationInfo, ProxyInfo proxyInfo) => throw new NotSupportedException();
            public void SetScheduledActionState(bool active) => throw new NotSupportedException();
            public List<string> GetInstalledComponentList(ApplicationInfo applicationInfo) => throw new NotSupportedException();
            public void ExecuteCustomNotificationCommand(Dictionary<string, string> commandsList) => throw new NotSupportedException();
            public CustomNotificationXML GetCustomNotificationDetails() => throw new NotSupportedException();
            public bool RegisterForSelfUpdate(ApplicationInfo applicationInfo, SelfUpdateClient client) => throw new NotSupportedException();
            public bool UnRegisterForSelfUpdate(ApplicationInfo applicationInfo, string componentId) => throw new NotSupportedException();
        }
    }
}
