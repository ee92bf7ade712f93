using System;
using System.Runtime.InteropServices;
using ComNativeInterop;

namespace Interop.Rendering
{
    /// <summary>
    /// Every member keeps PreserveSig, so callers test each returned HRESULT; slots follow
    /// declaration order.
    /// </summary>
    [ComImport]
    [Guid("10339516-2894-11d2-9039-00C04F8EEB3E")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IRenderNotifier
    {
        [PreserveSig]
        int Start(IShellCallback p0);

        [PreserveSig]
        int Stop(IShellCallback p0, uint p1);

        [PreserveSig]
        int Update(IShellCallback p0, nint p1);

        [PreserveSig]
        int Refresh(IShellCallback p0, uint p1);

        [PreserveSig]
        int Notify(IShellCallback p0, nint p1, int p2);

        /// <summary>
        /// This occupies a vtable slot like the others and does not implement IDisposable.
        /// </summary>
        [PreserveSig]
        int Dispose(nint p0);
    }
}
