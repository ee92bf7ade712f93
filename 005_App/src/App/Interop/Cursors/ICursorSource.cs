using System;
using System.Runtime.InteropServices;

namespace App.Interop.Cursors
{
    /// <summary>
    /// PreserveSig here returns the raw native value, so no HRESULT is turned into an exception.
    /// Callers must check the result themselves.
    /// </summary>
    [ComImport, Guid("00000002-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface ICursorSource
    {
        [PreserveSig] IntPtr GetItem(int p0);
        [PreserveSig] IntPtr SetItem(IntPtr p0, int p1);
        [PreserveSig] void Remove(IntPtr p0);
        [PreserveSig] int Count(IntPtr p0);
        [PreserveSig] int IndexOf(IntPtr p0);
        [PreserveSig] void Reset();
    }
}
