using System;
using System.Runtime.InteropServices;

namespace MenuMergeStructs
{
    /// <summary>
    /// QCMINFO: the menu a view merges into the browser, where its items go and the ids it may
    /// use.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct MenuMergeInfo
    {
        internal IntPtr R8oiSgp5t0;
        internal uint htSinQQLPi;
        internal uint ymRiwE9IgZ;
        internal uint mjoiprcMxt;
        internal IntPtr IdMap;
    }
}
