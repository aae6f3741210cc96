/*
 * Form factors a system can be treated as; Auto (0) means detect it.
 */
namespace Torritix.GUI.Core.Constants
{
    /// <summary>
    /// Enumeration that represents the form factors that this library
    /// supports. Some of these are intended to represent "chassis type"
    /// exported through registry.  Other represents the additional form
    /// factors/chassis type that BIOS may return.
    /// </summary>
    public enum SystemType
    {
        //Auto Detect
        Auto,

        /// <summary>
        /// Desktop is 1 here but 3 in SystemChassisType, so the two enums cannot be cast into each
        /// other.
        /// </summary>
        Desktop,

        Laptop,

        Tablet,

        Tower,

        AllInOne,
    }
}
