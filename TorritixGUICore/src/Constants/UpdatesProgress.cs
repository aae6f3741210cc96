/*
 * Progress stages of applying updates: preparing, restore point, applying.
 */
namespace Torritix.GUI.Core.Constants
{
    public enum UpdatesProgress
    {
        PreparingUpdates,
        CreatingRestorePoint,
        ApplyingUpdates,
    }
}
