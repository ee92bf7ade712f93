using System.Runtime.InteropServices;

namespace FileEntryData
{
    /// <summary>
    /// Unicode layout with the file name as an inline fixed buffer of 100 characters.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct FileEntryRecord
    {
        public uint Size;
        public uint Flags;
        public uint Attributes;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 100)]
        public string FileName;
    }
}
