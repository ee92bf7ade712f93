using System;
using System.Runtime.InteropServices;

/// <summary>
/// There is a single slot after IUnknown. The class id comes back through the out Guid, and the
/// HRESULT tells whether it is valid.
/// </summary>
[ComImport]
[Guid("0000010c-0000-0000-C000-000000000046")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
interface IClassIdentity
{
    [PreserveSig]
    int GetClassId(out Guid p0);
}
