using System;
using System.Runtime.InteropServices;

namespace App.Interop.Factories
{
    // These members lack PreserveSig, so a failing HRESULT is thrown as an exception and no return
    // code is seen.
    [ComImport, Guid("b63ea76d-1f85-456f-a19c-48159efa858b"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    #pragma warning disable 108, 114
public interface IClassFactoryHost
    {
        /// <summary>
        /// LPStruct passes each Guid by pointer, as native code expects for a GUID reference. The
        /// object comes back in p3 as a raw pointer.
        /// </summary>
        void CreateObject([In] IntPtr p0, [In, MarshalAs(UnmanagedType.LPStruct)] Guid p1, [In, MarshalAs(UnmanagedType.LPStruct)] Guid p2, out IntPtr p3);
        void GetClassObject([In] int p0, [In, MarshalAs(UnmanagedType.LPStruct)] Guid p1, out IntPtr p2);
        void LookupClass([In] int p0, [In, MarshalAs(UnmanagedType.LPStruct)] Guid p1, out IntPtr p2);
        void GetFlags([In] int p0, [In] int p1, out int p2);
        void GetCount(out ushort p0);
        void GetOwner([In] ushort p0, [Out, MarshalAs(UnmanagedType.Interface)] out IFolderBrowser p1);
        void Flush(out IntPtr p0);
    }
}
#pragma warning restore 108, 114
