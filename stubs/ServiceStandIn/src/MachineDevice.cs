/*
 * Stand-in for a device of the inventoried machine (see MachineFile): its id, name, component type,
 * category and the version installed on it.
 */
namespace Torritix.Obviria.ServiceStandIn
{
    /// <summary>
    /// One device of the machine file.
    /// </summary>
    internal sealed class MachineDevice
    {
        #region Constructors

        /// <summary>
        /// Creates a device.
        /// </summary>
        public MachineDevice(string id, string name, string type, string category, string version)
        {
            Id = id;
            Name = name;
            Type = type;
            Category = category;
            Version = version;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Device id, as the catalog's packages name it.
        /// </summary>
        public string Id { get; private set; }

        /// <summary>
        /// Device name.
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// Component type (BIOS, Firmware, Driver, Application, Utility, Other).
        /// </summary>
        public string Type { get; private set; }

        /// <summary>
        /// Device category (Audio, Video, Network, Storage, Input, Chipset, Other).
        /// </summary>
        public string Category { get; private set; }

        /// <summary>
        /// Installed version.
        /// </summary>
        public string Version { get; private set; }

        #endregion
    }
}
