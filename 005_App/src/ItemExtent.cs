using System.Runtime.InteropServices;

/// <summary>
/// STRRET: the kind of the returned name followed by its 260-byte union.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 272)]
public struct ItemExtent
{
    [FieldOffset(0)]
    public uint Type;
}
