using System;
using System.Runtime.InteropServices;


/// <summary>
/// This shares its GUID with IPropertyReader, but declares different slot signatures.
/// </summary>
[ComImport]
[Guid("00021500-0000-0000-C000-000000000046")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface IPropertyHandles
{
    /// <summary>
    /// PreserveSig on a void method drops the HRESULT, so failures are neither thrown nor visible.
    /// </summary>
    [PreserveSig]
    void GetPropertyHandle(int p0, out nint p1);
    [PreserveSig]
    void SetPropertyHandle(nint p0);
}
