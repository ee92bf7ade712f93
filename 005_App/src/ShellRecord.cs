using System;
using System.Runtime.InteropServices;

/// <summary>
/// Sequential layout. Size is the first field, so it presumably has to be set to the marshaled size
/// of this struct before the call.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
public struct ShellRecord
{
    public int Size;
    /// <summary>
    /// nint makes the field four or eight bytes depending on the process, which changes every
    /// offset after it.
    /// </summary>
    public nint Handle;
    public int Reserved;
    public nint Context;
    public int Mask;
    public int ItemWidth;
    public int ItemHeight;
    public int Depth;
    public int Stride;
    public int Alignment;
    public int Count;
    public int Index;
    public int Offset;
    public int Length;
    public int Capacity;
    public int Timeout;
    public int Version;
}
