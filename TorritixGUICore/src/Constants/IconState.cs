/*
 * Whether the tray icon is shown (0) or hidden (1).
 */
namespace Torritix.GUI.Core.Constants
{
    /// <summary>
    /// Flags to mark the state part changed.
    /// </summary>
    public enum IconState
    {
        Visible = 0,
        Hidden = 1,
    }
}
