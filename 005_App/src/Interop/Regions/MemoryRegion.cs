using System;
using System.Runtime.InteropServices;

namespace Interop.Regions
{
    /// <summary>
    /// BP_PAINTPARAMS: size, flags, the excluded rectangle and the blend function.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct MemoryRegion
    {
        public uint Flags;
        public uint Protection;
        public IntPtr Exclude;
        public IntPtr AllocationBase;
    }
}
