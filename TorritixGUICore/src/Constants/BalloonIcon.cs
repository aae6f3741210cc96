/*
 * Tray balloon icon kinds, matching BalloonFlags values 0 through 3.
 */
namespace Torritix.GUI.Core.Constants
{
    /// <summary>
    /// Tray Icon Balloon Types
    /// </summary>
    public enum BalloonIcon : int
    {
        None = 0,
        Info = 1,
        Warning = 2,
        Error = 3,
    }
}
