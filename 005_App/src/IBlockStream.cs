using System;
using System.Runtime.InteropServices;

/// <summary>
/// Every method returns the raw HRESULT. The pointer arguments are raw native addresses and are not
/// marshaled.
/// </summary>
[ComImport]
[Guid("000214F4-0000-0000-C000-000000000046")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
interface IBlockStream
{
    /// <summary>
    /// This shares its first three slots, in the same order, with IBlockReader.
    /// </summary>
    [PreserveSig]
    int CopyBlock(nint p0, int p1, int p2, int p3, uint p4);
    [PreserveSig]
    int Commit(nint p0);
    [PreserveSig]
    int ReadBlock(nint p0, int p1, nint p2, nint p3, int p4);
    [PreserveSig]
    int WriteBlock(int p0, nint p1, nint p2);
}
