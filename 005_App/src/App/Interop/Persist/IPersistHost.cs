using System;
using System.Runtime.InteropServices;
using RectStructs;

namespace App.Interop.Persist
{
    /// <summary>
    /// Slots inherited from both base interfaces come first, in declaration order, followed by the
    /// members listed here.
    /// </summary>
    [ComImport, Guid("EB0FE172-1A3A-11D0-89B3-00A0C90A90AC"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IPersistHost : global::Interop.FolderSettingsContracts.IFolderSettings, global::WindowInterop.IWindowHandleProvider
	{
    	[PreserveSig]
    	int GetWindowHandle2(out IntPtr p0);

    	[PreserveSig]
    	int SetHelpMode([MarshalAs(UnmanagedType.Bool)] bool p0);

		[PreserveSig]
		int SetAutoRefresh([MarshalAs(UnmanagedType.Bool)] bool p0);

		[PreserveSig]
		int SetSort(uint p0);

		[PreserveSig]
		int SetFilter(AttachOption p0, IntPtr p1, [MarshalAs(UnmanagedType.Bool)] bool p2);

		/// <summary>
		/// p2 is passed by ref so native code can fill the record in place.
		/// </summary>
		[PreserveSig]
		int Query(uint p0, global::Interop2.NativeRecord.QueryFlags p1, ref global::Interop2.NativeRecord p2);
	}
}
