using System;
using System.Runtime.InteropServices;

namespace NamedFileData
{
    /// <summary>
    /// CharSet.Auto marshals Unicode strings on current Windows.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    public struct ProcessSnapshotEntry
    {
        internal IntPtr Handle;
        internal int ProcessId;
        internal uint ThreadCount;
        /// <summary>
        /// Inline fixed buffers of 260 and 80 characters; longer strings are truncated.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
        internal string ExePath;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
        internal string ExeFile;
    }
}
