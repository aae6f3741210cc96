/*
 * Bit flags naming which tray-icon data members are set; they combine with OR, so Icon | Tip is
 * 0x06.
 */
using System;

namespace Torritix.GUI.Core.Constants
{
    /// <summary>
    /// Flags to show members decoded
    /// </summary>
    [Flags]
    public enum IconDataMembers
    {
        Message = 0x01,
        Icon = 0x02,
        Tip = 0x04,
        State = 0x08,
        Info = 0x10,
        Realtime = 0x40,
        UseLegacyToolTips = 0x80,
    }
}
