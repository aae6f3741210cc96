using System;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.InteropServices;

namespace Torritix.Obviria.FrameworkCore.Unmanaged
{
    /// <summary>
    /// A structure copied into global memory, for Win32 calls that read or fill it there. The
    /// structure's size field (cbStruct) is set to its unmanaged size on every copy in.
    /// </summary>
    public class HGlobalStructure<T> : HGlobalBuffer where T : struct
    {
        #region Locals
        private readonly FieldInfo _SizeField;
        #endregion

        /// <summary>
        /// Copies value in; sizeField names the field that takes the size, e.g. value => value.cbStruct.
        /// </summary>
        public HGlobalStructure(Expression<Func<T, uint>> sizeField, T value)
            : this(sizeField, ref value)
        {
        }

        /// <summary>
        /// Copies value in and sets its size field in the caller's copy too.
        /// </summary>
        public HGlobalStructure(Expression<Func<T, uint>> sizeField, ref T value)
            : base(Marshal.SizeOf<T>())
        {
            _SizeField = (FieldInfo)((MemberExpression)sizeField.Body).Member;
            Update(ref value);
        }

        /// <summary>
        /// Reads the structure back from unmanaged memory, with what the callee wrote into it.
        /// </summary>
        public T AsStructure()
        {
            return Marshal.PtrToStructure<T>(this);
        }

        /// <summary>
        /// Sets the size field of value and copies it over the unmanaged structure.
        /// </summary>
        public void Update(ref T value)
        {
            object boxed = value;
            _SizeField.SetValue(boxed, (uint)Marshal.SizeOf<T>());
            value = (T)boxed;
            Marshal.StructureToPtr(value, this, false);
        }
    }
}
