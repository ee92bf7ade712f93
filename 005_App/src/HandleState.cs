using System;
using System.Runtime.InteropServices;

/// <summary>
/// The bool field marshals as a four-byte Win32 BOOL by default, not as one byte.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
public struct HandleState
{
    public nint Handle;
    public bool IsActive;
}
