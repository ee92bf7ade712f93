using System;

namespace HandleSizeData
{
    /// <summary>
    /// UIntPtr keeps Length pointer-sized on both 32- and 64-bit processes.
    /// </summary>
    public struct HandleData
    {
        public IntPtr Handle;
        public UIntPtr Length;
        public uint Flags;
    }
}
