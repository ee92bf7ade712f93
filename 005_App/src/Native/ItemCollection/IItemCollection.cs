using System;
using System.Runtime.InteropServices;
using System.ComponentModel.Composition;
using App.Interop.Services;

namespace Native.ItemCollection
{
    /// <summary>
    /// COM interface; the methods must stay in this order and count, because calls are bound by
    /// vtable slot and not by name.
    /// </summary>
    [ComImport]
    [Guid("a08ce4d0-fa25-44ab-b57c-c7b1c323e0b9")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    interface IItemCollection
    {
        /// <summary>
        /// PreserveSig gives back the raw HRESULT, so the caller has to check it, since failures do
        /// not throw.
        /// </summary>
        [PreserveSig]
        unsafe int GetFirstItem(IServiceLocator p0, nint* p1);
        [PreserveSig]
        unsafe int GetNextItem(IServiceLocator p0, nint* p1);
        [PreserveSig]
        unsafe int GetItemPosition(IServiceLocator p0, nint* p1);
        [PreserveSig]
        unsafe int GetClassId(Guid* p0);
        [PreserveSig]
        unsafe int FindItemIndex(IServiceLocator p0, int p1, int* p2);
        [PreserveSig]
        int RemoveItem(IServiceLocator p0, nint p1);
        [PreserveSig]
        unsafe int GetTotalCount(int* p0);
        [PreserveSig]
        unsafe int GetHandle(nint* p0);
    }
}
