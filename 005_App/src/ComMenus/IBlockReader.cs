using System;
using System.Runtime.InteropServices;

namespace ComMenus
{
    /// <summary>
    /// This matches the first three slots of IBlockStream, in the same order.
    /// </summary>
    [ComImport]
    [Guid("000214E4-0000-0000-C000-000000000046")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    interface IBlockReader
    {
        /// <summary>
        /// The raw HRESULT is returned, and the nint arguments are unmarshaled native addresses.
        /// </summary>
        [PreserveSig]
        int CopyBlock(nint p0, int p1, int p2, int p3, uint p4);
        [PreserveSig]
        int Commit(nint p0);
        [PreserveSig]
        int ReadBlock(nint p0, int p1, nint p2, nint p3, int p4);
    }
}
