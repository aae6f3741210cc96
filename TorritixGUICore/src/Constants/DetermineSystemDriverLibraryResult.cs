/*
 * Outcomes of matching this system's model and OS to a driver library.
 */
namespace Torritix.GUI.Core.Constants
{
    public enum DetermineSystemDriverLibraryResult
    {
        Success,
        ModelNotFound,
        OsNotFound,
        ModelNotSupported,
    }
}
