using System.Runtime.InteropServices;

namespace App.Native.Geometry
{
    /// <summary>
    /// Sequential layout keeps X before Y. This matches a native pair of 32-bit coordinates, 8
    /// bytes in all.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct ScreenPoint
    {
        public int X;
        public int Y;
    }
}
