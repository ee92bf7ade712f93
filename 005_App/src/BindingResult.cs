using System;
using System.Runtime.InteropServices;

/// <summary>
/// IEnumIDList.
/// </summary>
[ComImport]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[Guid("000214F2-0000-0000-C000-000000000046")]
public interface BindingResult
{
    [PreserveSig]
    int Next(uint count, IntPtr items, out uint fetched);

    [PreserveSig]
    int Skip(uint count);

    [PreserveSig]
    int Reset();

    [PreserveSig]
    int Clone(out BindingResult clone);
}
