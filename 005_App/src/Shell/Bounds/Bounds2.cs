using System;
using System.Runtime.InteropServices;

namespace Shell.Bounds
{
    /// <summary>
    /// MEASUREITEMSTRUCT: the control, the item id and the width and height the owner reports.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct Bounds2
    {
        internal uint Type;
        internal uint Control;
        internal int Width;
        internal int Height;
        internal int Depth;
        internal IntPtr Data;
    }
}
