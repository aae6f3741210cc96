using System.Runtime.InteropServices;

namespace Torritix.Obviria.FrameworkCore.Unmanaged
{
    /// <summary>
    /// A zero-terminated UTF-16 copy of a string in global memory, as LPCWSTR parameters take it.
    /// </summary>
    public class HGlobalString : HGlobalBuffer
    {
        public HGlobalString(string value)
            : base(Marshal.StringToHGlobalUni(value))
        {
        }
    }
}
