using System.ComponentModel;

namespace Torritix.App.Core.Utilities
{
    /// <summary>
    /// Custom event Args
    /// </summary>
    public sealed class SingleInstanceEventArgs : CancelEventArgs
    {
        /// <summary>
        /// Indicator of whether this run is the first run of the application
        /// </summary>
        public bool IsInFirstRun { get; }

        /// <summary>
        /// Data passed to the application
        /// </summary>
        public string[] Arguments { get; }

        /// <summary>
        /// IsInFirstRun is false for arguments forwarded from a later launch.
        /// </summary>
        public SingleInstanceEventArgs(bool bIsInFirstRun, string[] strarrArg)
        {
            IsInFirstRun = bIsInFirstRun;
            Arguments = strarrArg;
        }
    }
}
