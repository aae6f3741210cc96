/*
 * Tray icon behaviour versions; Win95 is 0, then 3 and 4.
 */
namespace Torritix.GUI.Core.Constants
{
    /// <summary>
    /// An enumeration of the tray icon's windows versions.
    /// </summary>
    public enum NotifyIconVersion
    {
        Win95,
        Win2000 = 3,
        Vista = 4,
    }
}
