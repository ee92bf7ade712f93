using System;
using System.Drawing;
using System.Runtime.InteropServices;
using App.Interop.Streams;
using Interop.PointerPairs;

namespace Interop.Views
{
    /// <summary>
    /// Most members omit PreserveSig and return void, so a failing HRESULT is raised as an
    /// exception; GetOffset and GetItemObject return their result instead.
    /// </summary>
    [ComImport]
    [Guid("000214E3-0000-0000-C000-000000000046")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDocumentView
    {
        void GetWindow(out nint p0);

        void SetVisible(bool p0);

        [PreserveSig]
        long GetOffset(nint p0);

        void SetEnabled(bool p0);

        void SetStyle(uint p0);

        void Reset();

        void Translate(IDocumentView p0, ref LinkedPair p1, IStreamHandle p2, ref Rectangle p3, out nint p4);

        void Activate();

        void Update(ref LinkedPair p0);

        /// <summary>
        /// U4 marshals the flag as a 32-bit unsigned value, and p1 is passed by pointer for input
        /// only.
        /// </summary>
        void Apply([In, MarshalAs(UnmanagedType.U4)] uint p0, [In] ref nint p1, [In] nint p2);

        void Validate();

        /// <summary>
        /// SelectionFlags is forced to four bytes so the argument size matches the native parameter
        /// whatever the enum's underlying type.
        /// </summary>
        void Position(nint p0, [MarshalAs(UnmanagedType.U4)] SelectionFlags p1);

        /// <summary>
        /// The Guid goes by pointer through LPStruct, and the object comes back as a raw pointer
        /// the caller must release.
        /// </summary>
        [PreserveSig]
        int GetItemObject([In] ViewItemScope p0, [In, MarshalAs(UnmanagedType.LPStruct)] Guid p1, out nint p2);
    }
}
