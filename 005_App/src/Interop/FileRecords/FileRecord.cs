using System;
using System.Runtime.InteropServices;

namespace Interop.FileRecords
{
    /// <summary>
    /// SHELLEXECUTEINFO.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    internal struct FileRecord
    {
        internal int Size;
        internal uint Mask;
        internal IntPtr Window;
        internal string Verb;
        internal string File;
        internal string Parameters;
        internal string Directory;
        internal int Show;
        internal IntPtr InstApp;
        internal IntPtr IdList;
        internal string Class;
        internal IntPtr ClassKey;
        internal uint HotKey;
        internal IntPtr Icon;
        internal IntPtr Process;
    }
}
