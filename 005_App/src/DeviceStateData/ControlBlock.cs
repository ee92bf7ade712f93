using System.Runtime.InteropServices;

namespace DeviceStateData
{
    /// <summary>
    /// Explicit offsets pin the native layout; each field starts where the previous one ends.
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    internal struct ControlBlock
    {
        [FieldOffset(0)]
        public uint Version;
        [FieldOffset(4)]
        public int Width;
        [FieldOffset(8)]
        public int Height;
        /// <summary>
        /// Depth and Planes are two 16-bit values sharing the 4 bytes at offsets 12 to 15.
        /// </summary>
        [FieldOffset(12)]
        public ushort Depth;
        [FieldOffset(14)]
        public ushort Planes;
        [FieldOffset(16)]
        public uint Stride;
        [FieldOffset(20)]
        public uint Offset;
        [FieldOffset(24)]
        public int MinX;
        [FieldOffset(28)]
        public int MinY;
        [FieldOffset(32)]
        public uint MaxX;
        [FieldOffset(36)]
        public uint MaxY;
        [FieldOffset(40)]
        public uint Color0;
        [FieldOffset(44)]
        public uint Color1;
        [FieldOffset(48)]
        public uint Color2;
        [FieldOffset(52)]
        public uint Color3;
        [FieldOffset(56)]
        public uint Color4;
        /// <summary>
        /// Palette spans offsets 60 to 95, 36 bytes, before Extra0 at 96.
        /// </summary>
        [FieldOffset(60)]
        public CounterGroup Palette;
        [FieldOffset(96)]
        public uint Extra0;
        [FieldOffset(100)]
        public uint Extra1;
        [FieldOffset(104)]
        public uint Extra2;
        [FieldOffset(108)]
        public uint Extra3;
        [FieldOffset(112)]
        public uint Extra4;
        [FieldOffset(116)]
        public uint Extra5;
        /// <summary>
        /// Last field ends at offset 124, the total native size.
        /// </summary>
        [FieldOffset(120)]
        public uint Extra6;
    }
}
