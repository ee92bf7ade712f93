using System;
using System.Runtime.InteropServices;
using RectStructs;

namespace Interop.Regions
{
    /// <summary>
    /// Buffered painting of uxtheme.dll.
    /// </summary>
    internal static class WindowNativeMethods
    {
        [DllImport("uxtheme.dll")]
        internal static extern int BufferedPaintInit();

        [DllImport("uxtheme.dll")]
        internal static extern int BufferedPaintUnInit();

        [DllImport("uxtheme.dll")]
        internal static extern IntPtr BeginBufferedPaint(IntPtr hdcTarget, ref AttachOption rcTarget, UpdateFlags format, ref MemoryRegion paintParams, out IntPtr hdc);

        [DllImport("uxtheme.dll")]
        internal static extern int EndBufferedPaint(IntPtr hBufferedPaint, bool updateTarget);

        [DllImport("uxtheme.dll")]
        internal static extern int GetBufferedPaintBits(IntPtr hBufferedPaint, out IntPtr bits, out int rowWidth);
    }
}
