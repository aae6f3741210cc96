/*
 * Kinds of component update, covering applications, drivers, firmware, BIOS, patches and
 * utilities.
 */
namespace Torritix.GUI.Core.Constants
{
    /// <summary>
    /// Unknown is the first member, so it is the default value of any unset field of this type.
    /// </summary>
    public enum ComponentUpdateType
    {
        /// <summary>
        /// Type is unknown or don't care
        /// </summary>
        Unknown,

        /// <summary>
        /// Application type update
        /// </summary>
        Application,

        /// <summary>
        /// Driver type update
        /// </summary>
        Driver,

        /// <summary>
        /// Firmare type update
        /// </summary>
        Firmware,

        /// <summary>
        /// System BIOS type update
        /// </summary>
        BIOS,

        /// <summary>
        /// Patch type update
        /// </summary>
        Patch,

        /// <summary>
        /// Utility type update
        /// </summary>
        Utility,
    }
}
