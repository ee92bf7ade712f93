using System;
using System.Runtime.InteropServices;
using App.Native.Descriptors;

/// <summary>
/// The string field marshals as a pointer by default, so the struct is not blittable and gets
/// copied during marshaling.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
public struct ColumnInfo
{
    public int Index;
    public ItemDescriptor2 Descriptor;
    public uint Attributes;
    public uint Flags;
    public int Rank;
    public nint Handle;
    public int Style;
    public int ExtraStyle;
    public int Width;
    public string Name;
    public uint Size;
    public int Order;
}
