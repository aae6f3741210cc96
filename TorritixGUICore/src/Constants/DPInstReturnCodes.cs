/*
 * Result codes read back from a driver-pack install run, which reports them in its standard output
 * rather than through an exit code.
 */
namespace Torritix.GUI.Core.Constants
{
    /// <summary>
    /// Return codes found in DPInst specific to driver pack installations
    /// DPInst doesn't produce an execution return code in file system or event logging like DUPs
    /// However, when using the /if flag (logs at "C:\ProgramData\Torritix\Update\Log\Driver_%precisecount%")
    /// "StdOut" will log out the return codes we saw from the C# Process object execution
    /// FailedOrRestart data node field has the same content
    /// </summary>
    public enum DPInstReturnCodes
    {
        DataSize = 4,
        DriverPkgInstalled = 0x0,
        DriverPkgsCopied = 0x1,
        DriverPkgFailed = 0x2,
        /// <summary>
        /// The value 3 equals the copied (1) and failed (2) values combined.
        /// </summary>
        DriverPkgFailedInstallOrRestart = 0x3,
    }
}
