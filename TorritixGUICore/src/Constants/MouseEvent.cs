/*
 * Mouse actions on the tray icon and its balloon tooltip, from moves and button presses to double
 * clicks and balloon clicks.
 */
namespace Torritix.GUI.Core.Constants
{
    /// <summary>
    /// An enumeration of mouse events.
    /// </summary>
    public enum MouseEvent
    {
        MouseMove,
        IconRightMouseDown,
        IconLeftMouseDown,
        IconRightMouseUp,
        IconLeftMouseUp,
        IconMiddleMouseDown,
        IconMiddleMouseUp,
        IconDoubleClick,
        BalloonToolTipClicked,
    }
}
