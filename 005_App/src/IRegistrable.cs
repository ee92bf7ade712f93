using System.Runtime.InteropServices;

/// <summary>
/// Register and Unregister should be called in pairs. Unregister takes the handle by ref, so the
/// callee can change it.
/// </summary>
[ComImport]
[Guid("1AC3D9F0-175C-11d1-95BE-00609797EA4F")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
interface IRegistrable
{
    [PreserveSig]
    int GetId(out System.Guid p0);
    [PreserveSig]
    int Register(nint p0);
    [PreserveSig]
    int Unregister(ref nint p0);
}
