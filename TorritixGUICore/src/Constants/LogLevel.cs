/*
 * Logging verbosity levels, from Normal up to Diagnostic.
 */
namespace Torritix.GUI.Core.Constants
{
    /// <summary>
    /// An enumeration of the different log levels for logging verbosity.
    /// </summary>
    public enum LogLevel
    {
        Normal,
        Debug,
        Diagnostic,
    }
}
