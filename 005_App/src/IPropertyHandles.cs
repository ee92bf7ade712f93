using System;
using System.Runtime.InteropServices;


/// <summary>
/// This shares its GUID with IPropertyReader; its first slot hands the text back as a raw pointer.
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
    void SetPropertyHandle(out int p0);
}
