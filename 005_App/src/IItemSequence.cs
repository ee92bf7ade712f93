using System;
using System.Runtime.InteropServices;

/// <summary>
/// Next returns its raw HRESULT. p1 points to a buffer of at least p0 slots.
/// </summary>
[ComImport]
[GuidAttribute("000214F2-0000-0000-C000-000000000046")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
interface IItemSequence
{
    [PreserveSig]
    unsafe int Next([In] uint p0, nint* p1, [In] nint p2);
    void Skip([In] uint p0);
    void Reset();
    void Clone(out IItemSequence p0);
}
