using System;
using System.Runtime.InteropServices;

namespace WindowInterop
{
    /// <summary>
    /// Field order of a ComImport interface is the vtable order, so methods must not be reordered.
    /// </summary>
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("00000114-0000-0000-C000-000000000046")]
    public interface IWindowHandleProvider
    {
        /// <summary>
        /// PreserveSig returns the raw HRESULT instead of throwing on failure codes.
        /// </summary>
        [PreserveSig]
        int GetWindowHandle2(out IntPtr handle);

        [PreserveSig]
        int SetHelpMode(bool enterMode);
    }
}
