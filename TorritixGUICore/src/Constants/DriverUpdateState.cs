/*
 * Progress and result states of a single driver update; Pending is -1, so Succeeded is 0 and every
 * other state is positive.
 */
namespace Torritix.GUI.Core.Constants
{
    public enum DriverUpdateState
    {
        Pending = -1,
        Succeeded = 0,
        Running = 1,
        ExitedWithErrors = 2,
        Failed = 3,
        RebootingSystem = 4,
        RequiresReboot = 5,
        FileNotFound = 6,
        InvalidDigitalSignature = 7,
        InvalidMD5Checksum = 8,
        PowerAdapterRequired = 9,
        BitLockerInUse = 10,
    }
}
