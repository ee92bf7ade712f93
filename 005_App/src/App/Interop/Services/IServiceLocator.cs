using System;
using System.Runtime.InteropServices;

namespace App.Interop.Services
{
    /// <summary>
    /// All results come back as raw ints. Any pointer output written through an IntPtr argument
    /// must be read and released by the caller.
    /// </summary>
    [ComImport, Guid("b63ea76d-1f85-456f-a19c-48159efa858b"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IServiceLocator
    {
        [PreserveSig] int QueryService(IntPtr p0, ref Guid p1, ref Guid p2, IntPtr p3);
        [PreserveSig] int GetClass(int p0, ref Guid p1, IntPtr p2);
        [PreserveSig] int CreateInstance(IntPtr p0, ref Guid p1, IntPtr p2);
        [PreserveSig] int Reserve(int p0, int p1, IntPtr p2);
        /// <summary>
        /// p0 is written through directly, so the caller must supply a valid pointer to a uint. The
        /// method must be called from an unsafe context.
        /// </summary>
        [PreserveSig] unsafe int ReadPointer(uint* p0);
        [PreserveSig] int Describe(uint p0, ref IFolderBrowser p1);
        [PreserveSig] int Unregister(IntPtr p0);
    }
}
