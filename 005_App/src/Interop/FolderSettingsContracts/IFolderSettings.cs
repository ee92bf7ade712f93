using System;
using System.Runtime.InteropServices;
using RectStructs;

namespace Interop.FolderSettingsContracts
{
    /// <summary>
    /// IDockingWindow: showing, closing and resizing a window that docks in an Explorer frame.
    /// </summary>
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("012DD920-7B26-11D0-8CA9-00A0C92DBFE8")]
    public interface IFolderSettings : global::WindowInterop.IWindowHandleProvider
    {
        [PreserveSig]
        new int GetWindowHandle2(out IntPtr p0);

        [PreserveSig]
        new int SetHelpMode([MarshalAs(UnmanagedType.Bool)] bool p0);

        [PreserveSig]
        int SetAutoRefresh([MarshalAs(UnmanagedType.Bool)] bool p0);

        [PreserveSig]
        int SetSort(uint p0);

        [PreserveSig]
        int SetFilter(AttachOption p0, IntPtr p1, [MarshalAs(UnmanagedType.Bool)] bool p2);
    }
}
