using System;

namespace Torritix.Obviria.Interop
{
    /// <summary>
    /// Win32 values and structures shared by the P/Invoke classes of this namespace.
    /// </summary>
    public static partial class Global
    {
        /// <summary>
        /// The Win32 INVALID_HANDLE_VALUE, (HANDLE)-1.
        /// </summary>
        public static readonly IntPtr INVALID_HANDLE_VALUE = new IntPtr(-1);
    }
}
