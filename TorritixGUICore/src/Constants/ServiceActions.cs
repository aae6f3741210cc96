/*
 * Actions that can be requested on a Windows service.
 */
namespace Torritix.GUI.Core.Constants
{
    public enum ServiceActions
    {
        Start,
        Stop,
        Pause,
        Refresh,
        Close,
        WaitForStatus,
    }
}
