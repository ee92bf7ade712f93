namespace ShellExtensionCore {
	using System;
	using System.Runtime.InteropServices;

	/// <summary>
	/// IShellExtInit: Explorer calls Initialize first, with the folder and the selection.
	/// </summary>
	[ComImport, Guid("000214e8-0000-0000-c000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IShellExtInit {
		[PreserveSig] int Initialize(IntPtr pidlFolder, IntPtr dataObject, IntPtr progIdKey);
	}
}
