using System;
using System.Runtime.InteropServices;

namespace Interop.Storage
{
    /// <summary>
    /// This interface has a long vtable, so every member must stay in declaration order; inserting,
    /// removing or reordering any line shifts all later slots and calls the wrong native method.
    /// </summary>
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("1af3a467-214f-4298-908e-06b03e0b39f9")]
    internal interface IStorageCore
    {
        /// <summary>
        /// Pointer parameters require callers to supply valid storage; a null or dangling pointer
        /// is written to directly.
        /// </summary>
        [PreserveSig]
        unsafe int GetCount(uint* p0);

        [PreserveSig]
        int SetMode(uint p0);

        /// <summary>
        /// The Guid is passed by reference and the result comes back as a raw pointer the caller
        /// owns.
        /// </summary>
        [PreserveSig]
        unsafe int GetItem(ref Guid p0, nint* p1);

        [PreserveSig]
        int SetRange(int p0, nint p1);

        [PreserveSig]
        unsafe int GetFlags(uint p0, int* p1);

        /// <summary>
        /// The result is returned as a raw pointer with no marshalling, so reference counting is up
        /// to the caller.
        /// </summary>
        [PreserveSig]
        unsafe int GetObject(uint p0, ref Guid p1, nint* p2);

        [PreserveSig]
        unsafe int GetState(int* p0);

        [PreserveSig]
        unsafe int GetLength(int* p0);

        [PreserveSig]
        int Attach(nint p0, nint p1);

        [PreserveSig]
        int Detach(nint p0);

        [PreserveSig]
        int Remove(nint p0);

        [PreserveSig]
        int Clear();

        [PreserveSig]
        int Insert(int p0, uint p1);

        [PreserveSig]
        unsafe int Fetch(uint p0, nint* p1, nint p2, uint p3);

        [PreserveSig]
        int Rename(nint p0, int p1);

        [PreserveSig]
        int Link(nint p0, nint p1);

        [PreserveSig]
        int Transform(nint p0, nint p1, nint p2);

        [PreserveSig]
        int Blend(nint p0, nint p1, nint p2);

        [PreserveSig]
        int Compare(nint p0, nint p1);

        [PreserveSig]
        int Merge(nint p0, nint p1);

        /// <summary>
        /// The string has no MarshalAs attribute, so the default string marshalling for this
        /// interface type applies.
        /// </summary>
        [PreserveSig]
        int Load(int p0, string p1);

        [PreserveSig]
        int Resize(uint p0, uint p1);

        [PreserveSig]
        int Open(nint p0);

        [PreserveSig]
        int Close(nint p0);

        [PreserveSig]
        int Seek(nint p0, int p1);

        [PreserveSig]
        int Lock(nint p0, int p1);

        [PreserveSig]
        int Bind(int p0, ref Guid p1, nint p2);

        [PreserveSig]
        int Draw(int p0, int p1, nint p2);

        [PreserveSig]
        int Show(int p0, nint p1);

        [PreserveSig]
        int Hide(int p0, nint p1);

        [PreserveSig]
        int Paint(nint p0, nint p1);

        [PreserveSig]
        int Flush(nint p0);

        [PreserveSig]
        int Measure(int p0, int p1);

        [PreserveSig]
        int Pick(nint p0, nint p1);

        [PreserveSig]
        int Select(uint p0);

        [PreserveSig]
        int Reserve(nint p0);

        [PreserveSig]
        int Commit(int p0);

        /// <summary>
        /// Begin and End are separate slots; nothing here enforces that they are paired.
        /// </summary>
        [PreserveSig]
        int Begin();

        [PreserveSig]
        int End();
    }
}
