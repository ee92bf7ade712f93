using System;
using System.Runtime.InteropServices;

namespace ExplorerChangeNotify
{
	internal static class WinApiRefs
	{
		[DllImport("shell32.dll", CharSet = CharSet.Unicode)]
		public static extern void SHChangeNotify(ShellChangeEvent wEventId, ShellChangeFlags uFlags, string dwItem1, string dwItem2);

		[DllImport("shell32.dll")]
		public static extern void SHChangeNotify(NotifyEvent wEventId, NotifyType uFlags, IntPtr dwItem1, IntPtr dwItem2);

		[DllImport("shell32.dll")]
		public static extern int SHGetSpecialFolderLocation(IntPtr hwndOwner, SpecialFolderId nFolder, ref IntPtr ppidl);
	}

	/// <summary>SHCNE_ values.</summary>
	internal enum ShellChangeEvent
	{
		UpdateItem = 0x2000
	}

	/// <summary>SHCNE_ values.</summary>
	internal enum NotifyEvent
	{
		DriveAdd = 0x100,
		UpdateDir = 0x1000,
		AssocChanged = 0x8000000
	}

	/// <summary>SHCNF_ values.</summary>
	[Flags]
	internal enum ShellChangeFlags
	{
		PathW = 0x5,
		NotifyRecursive = 0x10000
	}

	/// <summary>SHCNF_ values.</summary>
	[Flags]
	internal enum NotifyType
	{
		IdList = 0x0,
		PathW = 0x5,
		FlushNoWait = 0x3000
	}

	/// <summary>CSIDL_ values.</summary>
	internal enum SpecialFolderId
	{
		Drives = 0x11
	}
}
