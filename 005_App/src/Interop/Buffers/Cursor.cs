using System;
using System.Runtime.InteropServices;

namespace Interop.Buffers
{
    /// <summary>
    /// STGMEDIUM: the medium kind, its handle or interface pointer, and the object that releases it.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct Cursor
    {
        public int Medium;
        public IntPtr Handle;
        public IntPtr Owner;
    }
}
