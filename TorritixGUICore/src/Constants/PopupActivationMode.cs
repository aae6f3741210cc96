/*
 * Which mouse clicks on the tray icon open its popup, including combined modes and All.
 */
namespace Torritix.GUI.Core.Constants
{
    /// <summary>
    /// Popup activation modes reflect Notify Icons that can popup a window when clicked.
    /// </summary>
    public enum PopupActivationMode
    {
        LeftClick,
        RightClick,
        DoubleClick,
        LeftOrRightClick,
        LeftOrDoubleClick,
        MiddleClick,
        All,
    }
}
