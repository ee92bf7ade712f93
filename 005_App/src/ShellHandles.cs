using System;
using System.Runtime.InteropServices;

/// <summary>
/// Sequential layout. The uint after two handles may be followed by padding on 64-bit.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
struct ShellHandles
{
    internal nint Handle;
    internal nint Parent;
    internal uint Flags;
    internal nint Context;
}
