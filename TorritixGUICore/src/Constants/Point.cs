/*
 * Native-layout pair of integer X and Y coordinates for interop calls.
 */
using System.Runtime.InteropServices;

namespace Torritix.GUI.Core.Constants
{
    [StructLayout(LayoutKind.Sequential)]
    public struct Point
    {
        public int X;
        public int Y;
    }
}
