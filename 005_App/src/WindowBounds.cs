using System;
using System.Runtime.InteropServices;

/// <summary>
/// The layout is sequential to match the native record. The field order and widths fix the offsets.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
struct WindowBounds
{
    internal int X;
    internal int Y;
    internal int Width;
    internal int Height;
    /// <summary>
    /// The two bytes and the short together fill four bytes, so the handles that follow keep their
    /// alignment.
    /// </summary>
    internal byte ModeFlags;
    internal byte ExtraFlags;
    internal short Reserved;
    internal nint ParentHandle;
    internal nint OwnerHandle;
    internal int Tag;
}
