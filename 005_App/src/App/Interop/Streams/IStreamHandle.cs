using System;
using System.Runtime.InteropServices;

namespace App.Interop.Streams
{
    /// <summary>
    /// The vtable order of these methods is the contract. COM calls by slot, so reordering,
    /// inserting or removing a member shifts every later slot.
    /// </summary>
    [ComImport, Guid("000214E2-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IStreamHandle
    {
        [PreserveSig] ComResult GetHandle(out IntPtr p0);
        [PreserveSig] ComResult SetFlag([MarshalAs(UnmanagedType.Bool)] bool p0);
        [PreserveSig] ComResult Bind(IntPtr p0, IntPtr p1);
        [PreserveSig] ComResult Write(IntPtr p0, IntPtr p1, IntPtr p2);
        [PreserveSig] ComResult Release(IntPtr p0);
        [PreserveSig] ComResult Open(IntPtr p0);
        [PreserveSig] ComResult SetEnabled([MarshalAs(UnmanagedType.Bool)] bool p0);
        [PreserveSig] ComResult SetCode(IntPtr p0, ushort p1);
        [PreserveSig] ComResult ApplyOption(IntPtr p0, BindOptions p1);
        [PreserveSig] ComResult Seek(uint p0, IntPtr p1);
        [PreserveSig] ComResult Lookup(ItemIdentifier p0, out IntPtr p1);
        [PreserveSig] ComResult SendControlMessage(ItemIdentifier p0, CopyFlags p1, uint p2, uint p3, IntPtr p4);
        /// <summary>
        /// Slots taking or returning interfaces let the marshaller manage reference counts. The
        /// IntPtr slots leave AddRef and Release to the caller.
        /// </summary>
        [PreserveSig] ComResult GetInfo(out global::Interop.Views.IDocumentView p0);
        [PreserveSig] ComResult SetInfo(global::Interop.Views.IDocumentView p0);
        [PreserveSig] ComResult SetToolbarItems(IntPtr p0, uint p1, uint p2);
    }
}
