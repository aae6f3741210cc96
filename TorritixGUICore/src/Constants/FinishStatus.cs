/*
 * Ways a scan for updates can end, from completion and cancellation to download, configuration and
 * permission failures.
 */
namespace Torritix.GUI.Core.Constants
{
    /// <summary>
    /// Complete is the first member, so a value that was never assigned reads as Complete rather
    /// than Error.
    /// </summary>
    public enum FinishStatus
    {
        /// <summary>
        /// Finished Scanning for updates and driver pack initialization
        /// </summary>
        Complete,

        /// <summary>
        /// The user cancelled scanning for updates
        /// </summary>
        Cancelled,

        /// <summary>
        /// Some error has occurred that prevented finishing the scan
        /// </summary>
        Error,

        /// <summary>
        /// Could not connect or download from the remote location
        /// </summary>
        RemoteDownloadException,

        /// <summary>
        /// The system ID or configuration (i.e. services running or missing) is invalid
        /// </summary>
        InvalidSystemOrConfiguration,

        /// <summary>
        /// The driver pack file failed to open due to permissions
        /// </summary>
        AccessDenied,
    }
}
