using System;

namespace Torritix.Obviria.FrameworkCore.Unmanaged
{
    /// <summary>
    /// A block of unmanaged memory that is freed on Dispose and passes as its address.
    /// </summary>
    public abstract class UnmanagedBuffer : IDisposable
    {
        #region Locals
        private IntPtr _Handle;
        #endregion

        /// <summary>
        /// Takes ownership of handle; IntPtr.Zero stands for an empty buffer.
        /// </summary>
        protected UnmanagedBuffer(IntPtr handle)
        {
            _Handle = handle;
        }

        /// <summary>
        /// The address of the block, IntPtr.Zero when empty or disposed.
        /// </summary>
        public static implicit operator IntPtr(UnmanagedBuffer buffer)
        {
            return buffer._Handle;
        }

        /// <summary>
        /// Frees the block once.
        /// </summary>
        public void Dispose()
        {
            if (_Handle != IntPtr.Zero)
            {
                Free(_Handle);
                _Handle = IntPtr.Zero;
            }
        }

        /// <summary>
        /// Releases a non-empty block with the allocator that made it.
        /// </summary>
        protected abstract void Free(IntPtr handle);
    }
}
