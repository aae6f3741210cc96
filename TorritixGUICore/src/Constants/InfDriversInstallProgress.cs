/*
 * Progress stages of an INF driver install: creating a restore point and applying drivers.
 */
namespace Torritix.GUI.Core.Constants
{
    public enum InfDriversInstallProgress
    {
        CreatingRestorePoint,
        ApplyingDrivers,
    }
}
