/*
 * Stand-in for the machine the Torritix client management service inventories through WMI: one
 * plain XML file (manufacturer, system id, devices with installed versions, boot volumes with their
 * BitLocker status, BIOS password) and a state file beside it that records what the service
 * did (installed versions, BitLocker suspensions, reboot requests, the custom notification).
 * Nothing is ever rebooted.
 */
namespace Torritix.Obviria.ServiceStandIn
{
    using System;
    using System.Collections.Generic;
    using System.Configuration;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Xml.Linq;

    /// <summary>
    /// The machine file and its state file.
    /// </summary>
    internal sealed class MachineFile
    {
        #region Constants

        private const string MACHINE_FILE_SETTING = "StandIn.MachineFile";
        private const string MACHINE_FILE_VARIABLE = "TORRITIX_MACHINE_FILE";
        private const string DEFAULT_MACHINE_FILE = "machine.xml";

        #endregion

        #region Fields

        private static readonly object _StateLock = new object();

        private readonly XElement _Machine;

        #endregion

        #region Constructors

        /// <summary>
        /// Reads the machine file at the given path.
        /// </summary>
        public MachineFile(string path)
        {
            StatePath = Path.ChangeExtension(path, ".state.xml");
            _Machine = XDocument.Load(path).Root;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Full path of the state file beside the machine file.
        /// </summary>
        public string StatePath { get; private set; }

        /// <summary>
        /// System manufacturer.
        /// </summary>
        public string Manufacturer => (string)_Machine.Attribute("manufacturer");

        /// <summary>
        /// System id, as the catalog names it.
        /// </summary>
        public string SystemId => (string)_Machine.Attribute("systemId");

        /// <summary>
        /// BIOS (setup) password; empty when none is set.
        /// </summary>
        public string BiosPassword => (string)_Machine.Attribute("biosPassword") ?? string.Empty;

        /// <summary>
        /// Time of the last boot.
        /// </summary>
        public DateTime LastBootUpTime => (DateTime?)_Machine.Attribute("lastBootUpTime") ?? DateTime.MinValue;

        /// <summary>
        /// Devices with the versions installed on them, the recorded installs applied.
        /// </summary>
        public List<MachineDevice> Devices
        {
            get
            {
                var installed = InstalledVersions();
                return _Machine.Elements("device").Select(device => new MachineDevice(
                    (string)device.Attribute("id"),
                    (string)device.Attribute("name"),
                    (string)device.Attribute("type"),
                    (string)device.Attribute("category"),
                    installed.TryGetValue((string)device.Attribute("id"), out string version) ? version : (string)device.Attribute("version"))).ToList();
            }
        }

        /// <summary>
        /// Volumes with their BitLocker status.
        /// </summary>
        public List<MachineVolume> Volumes => _Machine.Elements("volume").Select(volume => new MachineVolume(
            (string)volume.Attribute("deviceId"),
            (string)volume.Attribute("driveLetter"),
            (bool?)volume.Attribute("bootVolume") ?? false,
            (uint?)volume.Attribute("conversionStatus") ?? 0,
            (uint?)volume.Attribute("protectionStatus") ?? 0)).ToList();

        #endregion

        #region Methods

        /// <summary>
        /// The machine file named by the environment variable, else by the program's setting
        /// (relative to the program's folder), else machine.xml in the program's folder.
        /// </summary>
        public static string GetPath()
        {
            var path = Environment.GetEnvironmentVariable(MACHINE_FILE_VARIABLE);
            if (string.IsNullOrEmpty(path))
            {
                path = ConfigurationManager.AppSettings[MACHINE_FILE_SETTING] ?? DEFAULT_MACHINE_FILE;
            }

            return Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, path));
        }

        /// <summary>
        /// Records that a device now has the given version installed.
        /// </summary>
        public void RecordInstall(string deviceId, string version)
        {
            ChangeState(state =>
            {
                state.Elements("installed").Where(item => (string)item.Attribute("id") == deviceId).Remove();
                state.Add(new XElement("installed", new XAttribute("id", deviceId), new XAttribute("version", version)));
            });
        }

        /// <summary>
        /// Records a reboot request; the machine is never rebooted.
        /// </summary>
        public void RecordReboot()
        {
            ChangeState(state => state.Add(new XElement("reboot", new XAttribute("requested", DateTime.Now.ToString("o", CultureInfo.InvariantCulture)))));
        }

        /// <summary>
        /// Records that BitLocker was suspended on the volume for an install; nothing is suspended.
        /// </summary>
        public void RecordBitLockerSuspension(string deviceId)
        {
            ChangeState(state => state.Add(new XElement("bitLockerSuspended", new XAttribute("volume", deviceId), new XAttribute("requested", DateTime.Now.ToString("o", CultureInfo.InvariantCulture)))));
        }

        /// <summary>
        /// Stores the custom notification, replacing an earlier one.
        /// </summary>
        public void StoreCustomNotification(string heading, string body, string timestamp)
        {
            ChangeState(state =>
            {
                state.Elements("customNotification").Remove();
                state.Add(new XElement("customNotification", new XAttribute("heading", heading ?? string.Empty), new XAttribute("body", body ?? string.Empty), new XAttribute("timestamp", timestamp ?? string.Empty)));
            });
        }

        /// <summary>
        /// The stored custom notification, or null when none was stored.
        /// </summary>
        public XElement GetCustomNotification()
        {
            return ReadState().Element("customNotification");
        }

        private Dictionary<string, string> InstalledVersions()
        {
            return ReadState().Elements("installed").ToDictionary(item => (string)item.Attribute("id"), item => (string)item.Attribute("version"));
        }

        private XElement ReadState()
        {
            lock (_StateLock)
            {
                return File.Exists(StatePath) ? XDocument.Load(StatePath).Root : new XElement("state");
            }
        }

        private void ChangeState(Action<XElement> change)
        {
            lock (_StateLock)
            {
                var state = ReadState();
                change(state);
                state.Save(StatePath);
            }
        }

        #endregion
    }
}
