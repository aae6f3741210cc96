/*
 * Win32 window class structure and window-procedure delegate for native window registration.
 */
using System.Runtime.InteropServices;

namespace Torritix.GUI.Core.Constants
{
    public delegate nint WindowProcedureHandler(nint hwnd, uint uMsg, nint wparam, nint lparam);

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct WindowClass
    {
        public uint style;
        /// <summary>
        /// Marshalled as a function pointer, so the delegate must stay referenced while the class
        /// is in use, or the garbage collector may free it.
        /// </summary>
        public WindowProcedureHandler lpfnWndProc;
        public int cbClsExtra;
        public int cbWndExtra;
        public nint hInstance;
        public nint hIcon;
        public nint hCursor;
        public nint hbrBackground;

        [MarshalAs(UnmanagedType.LPWStr)]
        public string lpszMenuName;

        [MarshalAs(UnmanagedType.LPWStr)]
        public string lpszClassName;
    }
}
