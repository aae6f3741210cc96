/*
 * Balloon tooltip flags: values 0 to 4 each pick one icon kind, while 0x10, 0x20 and 0x80 are
 * separate bits OR-ed on top.
 */
namespace Torritix.GUI.Core.Constants
{
    /// <summary>
    /// An enumeration of the flags of a balloon tooltip.
    /// </summary>
    public enum BalloonFlags : int
    {
        None = 0,
        Info = 1,
        Warning = 2,
        Error = 3,
        User = 4,
        NoSound = 0x10,
        LargeIcon = 0x20,
        RespectQuietTime = 0x80,
    }
}
