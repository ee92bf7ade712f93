using System;
using System.Runtime.InteropServices;

namespace Interop.Legacy
{
    /// <summary>
    /// IQueryInfo: the info tip of an item (Fetch) and its info flags (Skip).
    /// </summary>
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("00021500-0000-0000-C000-000000000046")]
    internal unsafe interface ILegacyEnumerator
    {
        [PreserveSig]
        int Fetch(uint flags, IntPtr* name);

        [PreserveSig]
        int Skip(uint* count);
    }
}
