using System;
using System.Runtime.InteropServices;

namespace App.Interop.ConnectionPoints
{
    /// <summary>
    /// Advise and Unadvise take the same callback instance. The uint passed to Unadvise has to
    /// match what the caller recorded when advising.
    /// </summary>
    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("000214F1-0000-0000-C000-000000000046")]
    internal interface IConnectionPoint
    {
        [PreserveSig] int Advise(global::ComNativeInterop.IShellCallback p0);
        [PreserveSig] int Unadvise(global::ComNativeInterop.IShellCallback p0, uint p1);
        [PreserveSig] int GetConnectionCount(global::ComNativeInterop.IShellCallback p0, IntPtr p1);
    }
}
