using System;
using System.Runtime.InteropServices;
using ColorValues;

/// <summary>
/// These calls return raw HRESULTs and never throw.
/// </summary>
[ComImport]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[Guid("8327b13c-b63f-4b24-9b8a-d010dcc3f599")]
public interface IStreamHandler
{
    [PreserveSig]
    int Attach(ColorRef p0);
    [PreserveSig]
    int Detach(ref DetachRequest p0);
    [PreserveSig]
    int Release(ColorRef p0);
}
