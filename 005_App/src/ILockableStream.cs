using System.Runtime.InteropServices;


/// <summary>
/// Ten slots after IUnknown, all returning raw HRESULTs. Keep the order, since calls bind by slot.
/// </summary>
[ComImport, Guid("0000000e-0000-0000-C000-000000000046")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
interface ILockableStream
{
    [PreserveSig]
    int Connect(nint p0);
    [PreserveSig]
    int Disconnect(nint p0);
    [PreserveSig]
    int Reconnect();
    [PreserveSig]
    int Advance(nint p0);
    [PreserveSig]
    int Rewind(nint p0);
    [PreserveSig]
    int Seek(nint p0);
    /// <summary>
    /// Map and Unmap take two native values, and each call to one should be paired with the other.
    /// </summary>
    [PreserveSig]
    int Map(nint p0, nint p1);
    [PreserveSig]
    int Unmap(nint p0, nint p1);
    /// <summary>
    /// Every Lock needs a matching Unlock on the same argument.
    /// </summary>
    [PreserveSig]
    int Lock(nint p0);
    [PreserveSig]
    int Unlock(nint p0);
}
