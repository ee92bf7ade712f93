using System;
using System.Text;
using System.Runtime.InteropServices;

/// <summary>
/// The strings marshal as ANSI (LPStr), not Unicode.
/// </summary>
[ComImport]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[Guid("000214EB-0000-0000-C000-000000000046")]
public interface IFolderNames
{
    /// <summary>
    /// p2 is presumably the capacity of the buffer in p1, so the StringBuilder needs at least that
    /// much capacity before the call.
    /// </summary>
    [PreserveSig]
    int GetDisplayName(CommandContext p0, [MarshalAs(UnmanagedType.LPStr), Out] StringBuilder p1, int p2, out int p3, out ResultFlags p4);
    [PreserveSig]
    unsafe int ParseName([In, MarshalAs(UnmanagedType.LPStr)] string p0, uint p1, out nint p2, out nint p3, uint p4);
}
