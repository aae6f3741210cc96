/*
 * Success or failure recorded in a log entry.
 */
namespace Torritix.GUI.Core.Constants
{
    public enum LogDataStatus
    {
        Success,
        Failed,
    }
}
