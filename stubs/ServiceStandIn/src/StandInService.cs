/*
 * Stand-in for the Torritix client management service (a Windows service reached over WCF), run in
 * process: one instance per process serves the update, registry and Windows management contracts
 * and publishes its state to the process's service state monitors.
 */
namespace Torritix.Obviria.ServiceStandIn
{
    using System;
    using System.Collections.Generic;
    using System.Xml.Linq;
    using Torritix.Obviria.Configuration;
    using Torritix.Obviria.Storage;
    using Torritix.Obviria.Update;
    using Torritix.Obviria.WindowsManagement;

    /// <summary>
    /// The process-wide stand-in service.
    /// </summary>
    internal sealed class StandInService
    {
        #region Constants

        /// <summary>
        /// The registry key of the user's settings, which the service reads.
        /// </summary>
        private const string USER_SETTINGS_KEY = "HKEY_LOCAL_MACHINE\\SOFTWARE\\Torritix\\UpdateService\\Clients\\CommandUpdate\\Preferences\\UserSettings\\";

        /// <summary>
        /// The registry key of the user's General settings.
        /// </summary>
        internal const string GENERAL_SETTINGS_KEY = USER_SETTINGS_KEY + "General\\";

        /// <summary>
        /// The registry key of the user's Advanced Driver Restore settings.
        /// </summary>
        internal const string DRIVER_RESTORE_SETTINGS_KEY = USER_SETTINGS_KEY + "AdvancedDriverRestore\\";

        #endregion

        #region Fields

        private static readonly object _InstanceLock = new object();
        private static StandInService _Instance;

        private readonly Dictionary<Type, object> _Contracts;
        private readonly ServiceStateMonitor _Monitor;
        private readonly Lazy<MachineFile> _Machine = new Lazy<MachineFile>(() => new MachineFile(MachineFile.GetPath()));

        #endregion

        #region Constructors

        private StandInService()
        {
            _Contracts = new Dictionary<Type, object>
            {
                { typeof(IUpdate), new StandInUpdate(this) },
                { typeof(IRegistry), new StandInRegistry() },
                { typeof(IWin32_OperatingSystem), new StandInOperatingSystem(this) },
                { typeof(IWin32_Volume), new StandInVolume(this) },
                { typeof(IWin32_EncryptableVolume), new StandInEncryptableVolume(this) },
                { typeof(IComputerSystem), new StandInComputerSystem(this) },
            };
            _Monitor = new ServiceStateMonitor(true);
            _Monitor.PublishState(ServiceStateMonitor.ServiceStates.Available);
        }

        #endregion

        #region Properties

        /// <summary>
        /// The service of this process, started on first use.
        /// </summary>
        public static StandInService Instance
        {
            get
            {
                lock (_InstanceLock)
                {
                    return _Instance ?? (_Instance = new StandInService());
                }
            }
        }

        /// <summary>
        /// The machine file, read on first use.
        /// </summary>
        public MachineFile Machine => _Machine.Value;

        /// <summary>
        /// Each applicable package that the last scan found, by identifier: the path of its
        /// catalog and its catalog entry.
        /// </summary>
        public Dictionary<string, KeyValuePair<string, XElement>> ScannedPackages { get; set; } = new Dictionary<string, KeyValuePair<string, XElement>>();

        #endregion

        #region Methods

        /// <summary>
        /// The object serving the given contract.
        /// </summary>
        public object GetContract(Type contractType)
        {
            if (!_Contracts.TryGetValue(contractType, out object contract))
            {
                throw new NotSupportedException(contractType.FullName + " is not served by the stand-in service.");
            }

            return contract;
        }

        /// <summary>
        /// Publishes the service state to the process's client monitors.
        /// </summary>
        public void PublishState(ServiceStateMonitor.ServiceStates state)
        {
            _Monitor.PublishState(state);
        }

        #endregion
    }
}
