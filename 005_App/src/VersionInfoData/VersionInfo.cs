using System.Runtime.InteropServices;

namespace VersionInfoData
{
    /// <summary>
    /// Pack = 2 aligns fields on 2-byte boundaries, so no padding follows the 16-bit Kind.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 2, CharSet = CharSet.Auto)]
    internal struct VersionInfo
    {
        internal uint Size;
        internal uint Flags;
        internal ushort Kind;
        internal short Major;
        internal short Minor;
        internal short Build;
        internal short Revision;
        internal short Reserved1;
        internal short Reserved2;
        internal short Reserved3;
        internal short Reserved4;
        /// <summary>
        /// Unlike the inline fields, Description marshals as a pointer to a UTF-16 string.
        /// </summary>
        [MarshalAs(UnmanagedType.LPWStr)]
        internal string Description;
    }
}
