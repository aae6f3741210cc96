/*
 * Tray icon commands: add, modify, delete, set focus and set version, numbered 0 to 4.
 */
namespace Torritix.GUI.Core.Constants
{
    /// <summary>
    /// Notify Command Identifiers.
    /// </summary>
    public enum NotifyCommand
    {
        Add,
        Modify,
        Delete,
        SetFocus,
        SetVersion,
    }
}
