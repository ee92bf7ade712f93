using System;
using System.Text;
using System.Runtime.InteropServices;

/// <summary>
/// IExtractIconW: the Unicode twin of IFolderNames (IExtractIconA).
/// </summary>
[ComImport]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[Guid("000214FA-0000-0000-C000-000000000046")]
public interface IItemResolver
{
    [PreserveSig]
    int GetDisplayName(CommandContext p0, [MarshalAs(UnmanagedType.LPWStr), Out] StringBuilder p1, int p2, out int p3, out ResultFlags p4);
    [PreserveSig]
    int ParseName([In, MarshalAs(UnmanagedType.LPWStr)] string p0, uint p1, out nint p2, out nint p3, uint p4);
}
