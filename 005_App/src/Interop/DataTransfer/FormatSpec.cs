using System;
using System.Runtime.InteropServices;

namespace Interop.DataTransfer
{
    /// <summary>
    /// FORMATETC: clipboard format, target device, aspect, page index and storage medium kinds.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct FormatSpec
    {
        public ushort FormatId;
        public IntPtr Target;
        public uint Aspect;
        public int Index;
        public int Medium;
    }
}
