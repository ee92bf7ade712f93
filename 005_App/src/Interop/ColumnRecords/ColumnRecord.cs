using System;
using System.Runtime.InteropServices;

namespace Interop.ColumnRecords
{
    /// <summary>
    /// MSG: a window message with its window, parameters, time and cursor point.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct ColumnRecord
    {
        internal IntPtr Window;
        internal int Span;
        internal IntPtr Buffer;
        internal IntPtr Cursor;
        internal uint Time;
        internal int X;
        internal int Y;
    }
}
