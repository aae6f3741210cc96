/*
 * Byte status of a driver-pack install; 0xc0 combines the 0x80 and 0x40 bits.
 */
namespace Torritix.GUI.Core.Constants
{
    public enum FailedOrRestart : byte
    {
        DriverPkgSucceeded = 0x00,
        DriverPkgFailedToInstall = 0x80,
        SystemRestartRequired1 = 0x40,
        SystemRestartRequired2 = 0xc0
    }
}
