using System;
using System.Runtime.InteropServices;
using App.Native.Geometry;

/// <summary>
/// CharSet Unicode applies only to the string fields without an attribute. The fields marked LPStr
/// stay ANSI.
/// </summary>
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
struct ItemDetails
{
    public uint Size;
    public StorageKind Kind;
    public nint Handle;
    public nint ParentHandle;
    [MarshalAs(UnmanagedType.LPStr)] public string Title;
    [MarshalAs(UnmanagedType.LPStr)] public string Description;
    public int Priority;
    public uint Flags;
    public nint Icon;
    [MarshalAs(UnmanagedType.LPStr)] public string Path;
    public nint Context;
    /// <summary>
    /// Under CharSet.Unicode these marshal as wide-string pointers.
    /// </summary>
    public string Comment;
    public string Subtitle;
    public string Location;

    /// <summary>
    /// This private field still takes space in the layout, so it must stay last and keep its size.
    /// </summary>
    private ScreenPoint Position;
}
