using System;
using System.Runtime.InteropServices;

namespace Interop.Dispatch
{
    /// <summary>
    /// Raw pointers are used, so callers need an unsafe context and manage the returned interface
    /// pointers themselves.
    /// </summary>
    [ComImport]
    [Guid("a88826f8-186f-4987-aade-ea0cef8fbfe8")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IItemEnumerator
    {
        /// <summary>
        /// The native side writes at most p0 entries into p1 and reports the count it wrote in p2.
        /// </summary>
        [PreserveSig]
        unsafe int ReadItems(uint p0, nint* p1, uint* p2);

        [PreserveSig]
        int SkipItems(uint p0);

        [PreserveSig]
        int Reset();

        /// <summary>
        /// The clone comes back as a raw interface pointer that the caller must release.
        /// </summary>
        [PreserveSig]
        unsafe int Clone(nint* p0);
    }
}
