/*
 * Window-procedure hook that, on WM_GETMINMAXINFO, sets a window's maximized position and size to
 * the work area of the nearest monitor, using user32 calls and structs laid out like their Win32
 * counterparts. Its signature fits an HwndSource hook. It never sets handled and always returns
 * zero, so other processing of the message continues.
 */
using System;
using System.Runtime.InteropServices;

namespace Torritix.GUI.Core.Extensions
{
    public class WinAPIHelper
    {

        private const int WM_GETMINMAXINFO = 0x0024;

        [DllImport("user32")]
        private static extern IntPtr MonitorFromWindow(IntPtr handle, uint flags);

        private const UInt32 MONITOR_DEFAULTTONEAREST = 0x00000002;

        [DllImport("user32")]
        private static extern bool GetMonitorInfo(IntPtr hMonitor, ref MONITORINFO lpmi);

        [StructLayout(LayoutKind.Sequential)]
        [Serializable]
        public struct RECT
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;

            public RECT(int left, int top, int right, int bottom)
            {
                this.Left = left;
                this.Top = top;
                this.Right = right;
                this.Bottom = bottom;
            }
        }

        [StructLayout(LayoutKind.Sequential)]
        [Serializable]
        public struct POINT
        {
            public int X;
            public int Y;

            public POINT(int x, int y)
            {
                this.X = x;
                this.Y = y;
            }
        }

        /// <summary>
        /// The field order must match Win32 MINMAXINFO, because the struct is copied to and from
        /// the message's lParam.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct MINMAXINFO
        {
            public POINT ptReserved;
            public POINT ptMaxSize;
            public POINT ptMaxPosition;
            public POINT ptMinTrackSize;
            public POINT ptMaxTrackSize;
        };

        [StructLayout(LayoutKind.Sequential)]
        public struct MONITORINFO
        {
            public int cbSize;
            public RECT rcMonitor;
            public RECT rcWork;
            public uint dwFlags;
        }

        public static IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            if (msg == WM_GETMINMAXINFO) {
                MINMAXINFO minmax = (MINMAXINFO)Marshal.PtrToStructure(lParam, typeof(MINMAXINFO));

                // Adjust the max size and position to match the work area of the correct monitor
                IntPtr currentScreen = MonitorFromWindow(hwnd, MONITOR_DEFAULTTONEAREST);

                if (currentScreen != IntPtr.Zero) {
                    MONITORINFO monitorInfo = new MONITORINFO();
                    // GetMonitorInfo requires cbSize to be set to the struct size before the call.
                    monitorInfo.cbSize = Marshal.SizeOf(typeof(MONITORINFO));
                    GetMonitorInfo(currentScreen, ref monitorInfo);
                    RECT workingArea = monitorInfo.rcWork;
                    RECT monitorArea = monitorInfo.rcMonitor;
                    // The maximized position is relative to the monitor, so it is the work area's
                    // offset from the monitor edge. Example: a (0,0,1920,1080) monitor with a
                    // 60-pixel taskbar on the left has a (60,0,1920,1080) work area, giving
                    // position (60,0) and size 1860 by 1080.
                    minmax.ptMaxPosition.X = Math.Abs(workingArea.Left - monitorArea.Left);
                    minmax.ptMaxPosition.Y = Math.Abs(workingArea.Top - monitorArea.Top);
                    minmax.ptMaxSize.X = Math.Abs(workingArea.Right - workingArea.Left);
                    minmax.ptMaxSize.Y = Math.Abs(workingArea.Bottom - workingArea.Top);
                }

                // Writes the edited struct back so Windows uses the new limits; when no monitor is
                // found, the values go back unchanged.
                Marshal.StructureToPtr(minmax, lParam, true);
            }

            return IntPtr.Zero;
        }
    }
}
