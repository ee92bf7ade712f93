using System;
using System.Runtime.InteropServices;

namespace Interop.Metrics
{
    /// <summary>
    /// MENUINFO.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct MetricsBlock
    {
        internal uint Size;
        internal uint Mask;
        internal uint Style;
        internal uint MaxHeight;
        internal IntPtr Background;
        internal uint ContextHelpId;
        internal IntPtr MenuData;
    }
}
