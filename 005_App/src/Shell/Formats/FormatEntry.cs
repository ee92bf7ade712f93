using System;
using System.Runtime.InteropServices;

namespace Shell.Formats
{
    /// <summary>
    /// STATSTG: what a stream reports about itself.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct FormatEntry
    {
        internal IntPtr Name;
        internal uint Index;
        internal ulong Size;
        internal Win32Time.FileTime ModifiedTime;
        internal Win32Time.FileTime CreatedTime;
        internal Win32Time.FileTime AccessedTime;
        internal uint Kind;
        internal uint LocksSupported;
        internal Guid ClassId;
        internal uint StateBits;
        internal uint Reserved;
    }
}
