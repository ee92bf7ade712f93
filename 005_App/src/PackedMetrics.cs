/// <summary>
/// Field order and widths define the native layout; two ushorts pack into one 32-bit slot.
/// </summary>
internal struct PackedMetrics
{
    public uint Flags;
    public int Left;
    public int Top;
    public ushort Scale;
    public ushort Depth;
    public uint Color;
    public uint Mask;
    public int Width;
    public int Height;
    public uint Stride;
    public uint Offset;
}
