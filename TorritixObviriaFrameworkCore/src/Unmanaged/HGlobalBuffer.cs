using System;
using System.Runtime.InteropServices;

namespace Torritix.Obviria.FrameworkCore.Unmanaged
{
    /// <summary>
    /// Memory from the global heap (Marshal.AllocHGlobal).
    /// </summary>
    public class HGlobalBuffer : UnmanagedBuffer
    {
        /// <summary>
        /// Allocates size bytes; a size of 0 allocates nothing and gives IntPtr.Zero.
        /// </summary>
        public HGlobalBuffer(int size)
            : base(size == 0 ? IntPtr.Zero : Marshal.AllocHGlobal(size))
        {
        }

        /// <summary>
        /// Allocates a copy of data.
        /// </summary>
        public HGlobalBuffer(byte[] data)
            : this(data.Length)
        {
            if (data.Length > 0)
            {
                Marshal.Copy(data, 0, this, data.Length);
            }
        }

        /// <summary>
        /// Takes ownership of a block already allocated with AllocHGlobal.
        /// </summary>
        protected HGlobalBuffer(IntPtr handle)
            : base(handle)
        {
        }

        protected override void Free(IntPtr handle)
        {
            Marshal.FreeHGlobal(handle);
        }
    }
}
