using System;
using System.Runtime.InteropServices;

namespace Shell.Metrics
{
    /// <summary>
    /// CMINVOKECOMMANDINFO: the owner window, the verb or command offset and the show command of
    /// an invoked menu command.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct LayoutMetrics
    {
        internal uint Size;
        internal MenuFlags.ItemFlags Origin;
        internal IntPtr Left;
        internal IntPtr Top;
        internal IntPtr Parameters;
        internal IntPtr Directory;
        internal int Columns;
        internal uint HotKey;
        internal IntPtr Icon;
    }
}
