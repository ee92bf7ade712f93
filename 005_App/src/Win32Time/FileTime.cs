using System.Runtime.InteropServices;

namespace Win32Time
{
    /// <summary>
    /// FILETIME: a 64-bit count of 100-nanosecond intervals since 1601, split in two halves.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct FileTime
    {
        internal uint LowDateTime;
        internal uint HighDateTime;

        internal static FileTime FromInt64(long value)
        {
            FileTime fileTime;
            fileTime.LowDateTime = (uint)value;
            fileTime.HighDateTime = (uint)(value >> 32);
            return fileTime;
        }

        internal long ToInt64()
        {
            return ((long)HighDateTime << 32) | LowDateTime;
        }
    }
}
