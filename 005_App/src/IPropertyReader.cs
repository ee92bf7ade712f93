using System.Runtime.InteropServices;

/// <summary>
/// This shares its GUID with IPropertyHandles. Both describe one native interface, so their slot
/// order has to agree.
/// </summary>
[ComImport]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[GuidAttribute("00021500-0000-0000-C000-000000000046")]
public interface IPropertyReader
{
    [PreserveSig]
    int GetPropertyValue(PropertyName p0, [MarshalAs(UnmanagedType.LPWStr)] out string p1);
    [PreserveSig]
    int GetPropertyCount(out int p0);
}
