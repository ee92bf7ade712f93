using System;
using System.Runtime.InteropServices;
using RectStructs;
using Shell.Points;

namespace ComNativeInterop
{
    /// <summary>
    /// Methods follow the vtable slot order of this GUID; inserting or reordering one shifts every
    /// later call.
    /// </summary>
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("000214E3-0000-0000-C000-000000000046")]
    public interface IShellCallback
    {
        void GetHandle(out IntPtr handle);

        void SetEnabled(bool enabled);

        [PreserveSig]
        int Initialize(IntPtr message);

        void SetVisible(bool visible);

        void SetFlags(uint flags);

        void Reset();

        /// <summary>
        /// Returns the HRESULT directly; the ref arguments are read and may be written back by the
        /// callee.
        /// </summary>
        [PreserveSig]
        int Resolve(IntPtr previous, ref Coordinates coordinates, IntPtr browser, ref AttachOption margins, ref IntPtr handle);

        void Close();

        void SetOptions(ref Coordinates coordinates);

        /// <summary>
        /// PreserveSig lets the caller inspect a failing HRESULT without a COM exception.
        /// </summary>
        [PreserveSig]
        int AddPages(uint reserved, IntPtr callback, int parameter);

        [PreserveSig]
        int Commit();

        void Attach(IntPtr item, uint flags);

        [PreserveSig]
        int QueryService(uint item, ref Guid riid, ref IntPtr result);
    }
}
