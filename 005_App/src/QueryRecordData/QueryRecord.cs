using System;

namespace QueryRecordData
{
    /// <summary>
    /// Sequential default layout; Owner is pointer-sized, so size differs between 32- and 64-bit.
    /// </summary>
    public struct QueryRecord
    {
        public uint Index;
        public uint Count;
        public uint Mode;
        public uint Hash;
        public uint Limit;
        public IntPtr Owner;
    }
}
