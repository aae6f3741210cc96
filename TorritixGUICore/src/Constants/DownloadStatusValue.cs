/*
 * Outcomes of a download, from success through errors to cancellation.
 */
namespace Torritix.GUI.Core.Constants
{
    public enum DownloadStatusValue
    {
        SUCCESS,
        ERROR,
        WARNING,
        EXECUTION_EXCEPTION,
        COMMAND_UNAVAILABLE,
        CANCELLED,
    }
}
