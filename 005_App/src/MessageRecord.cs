using System;
using System.Runtime.InteropServices;
using App.Native.Geometry;

/// <summary>
/// Sequential layout. The nint fields make the size depend on the platform.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
public struct MessageRecord
{
    public nint Handle;
    public uint Flags;
    public nint SourceHandle;
    public nint TargetHandle;
    public uint time;
    public ScreenPoint Origin;
}
