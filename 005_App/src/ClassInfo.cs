using System;
using System.Runtime.InteropServices;

/// <summary>
/// CMINVOKECOMMANDINFO, the smaller header that IContextMenu.InvokeCommand receives.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
struct ClassInfo
{
    public uint Size;
    public StorageKind Flags;
    public IntPtr Background;
    public IntPtr Menu;
    [MarshalAs(UnmanagedType.LPStr)] public string Parameters;
    [MarshalAs(UnmanagedType.LPStr)] public string Directory;
    public int Index;
    public uint HotKey;
    public IntPtr Icon;
}
