using System;
using System.Runtime.InteropServices;

/// <summary>
/// The size depends on the platform, and there is padding after Tick on 64-bit.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
public struct TimedHandle
{
    public nint Handle;
    public uint Tick;
}
