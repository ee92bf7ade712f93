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
        internal IntPtr Menu;
        internal uint IndexMenu;
        internal uint IdCmdFirst;
        internal uint IdCmdLast;
        internal IntPtr IdMap;
    }
}
