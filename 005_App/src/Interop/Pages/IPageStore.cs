using System;
using System.Runtime.InteropServices;

namespace Interop.Pages
{
    /// <summary>
    /// Every member uses PreserveSig, so results are checked as HRESULTs.
    /// </summary>
    [ComImport]
    [Guid("c46ca590-3c3f-11d2-bee6-0000f805ca57")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IPageStore
    {
        [PreserveSig]
        int Create(TransferFlags p0, nint p1, nint p2, nint p3);

        /// <summary>
        /// p4 is passed by reference, so the native side can update the caller's value.
        /// </summary>
        [PreserveSig]
        int Bind(TransferFlags p0, ClipboardFormat p1, nint p2, nint p3, ref uint p4);

        [PreserveSig]
        int Lookup(TransferFlags p0, FormatRequest p1, nint p2, out nint p3);

        /// <summary>
        /// p3 is written by the native side, and p4 is read and may be updated.
        /// </summary>
        [PreserveSig]
        int Search(TransferFlags p0, StorageMedium p1, nint p2, out nint p3, ref uint p4);

        [PreserveSig]
        int Modify(TransferFlags p0, int p1, nint p2, ref Guid p3, nint p4);
    }
}
