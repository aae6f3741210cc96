/*
 * Scan outcome by how many catalogs failed, from none (0) to all (2); Unknown is -2.
 */
namespace Torritix.GUI.Core.Constants
{
    public enum ScanExitStates
    {
        Unknown = -2,
        // Exit state both catalogs downloaded and parsed successfully.
        Success = 0,

        // Some catalogs failed.
        SomeFailures = 1,

        // All Failures.
        TotalFailure = 2,
    }
}
