using System;
using System.Text;
using System.Windows.Forms;
using System.ComponentModel.Design;
using Microsoft.Win32.SafeHandles;
using System.Runtime.InteropServices;
using Geometry2;
using BoundsRectData;
using NamedFileData;
using Interop.Metrics;
using Interop.FileRecords;

namespace Interop {
	internal partial class NativeMethods {
		/// <summary>
		/// The GetModuleFileName function retrieves the fully qualified path 
		/// for the file that contains the specified module. 
		/// </summary>		
		[DllImport("kernel32.dll", CharSet=CharSet.Auto)]
			internal static extern uint GetModuleFileName(IntPtr hModule,IntPtr fileNameBuffer,int bufferSize); 
		/// <summary>
		/// The Dllgetversion function retrieves version information about a Shell DLL
		/// </summary>		
		[DllImport("shell32.dll", CharSet = CharSet.Auto, SetLastError = true)]
			internal static extern Int32 DllGetVersion(ref BoundsRect pdvi);

		#region SHGetSpecialFolderLocation
		/// <summary>
		/// The SHGetSpecialFolderLocation function retrieves the location of a special folder, identified by its CSIDL. 
		/// </summary>
		/// <param name="parentHandle">
		/// [in] Parent window to be used for the dialog box. If pointer, NULL.
		/// </param>
		/// <param name="csidl">
		/// [in] Special folder CSIDL.
		/// </param>
		/// <param name="pidl">
		/// Receives the address of an item identifier list that specifies a special folder.
		/// </param>
		/// <returns>Value indicating success or failure.</returns>
		[DllImport("shell32.dll", ExactSpelling=true)]
			internal static extern int SHGetSpecialFolderLocation(IntPtr parentHandle, int csidl, ref IntPtr pidl);
		#endregion SHGetSpecialFolderLocation

		#region ReleaseStgMedium
		/// <summary>
		/// [ole32.dll] The ReleaseStgMedium function frees the specified storage medium.
		/// </summary>
		/// <param name="stgMedium">Calling process' STGMEDIUM structure to be freed.</param>
		[DllImport("ole32.dll")]
			internal static extern void ReleaseStgMedium(ref Interop.Buffers.Cursor stgMedium);
		#endregion ReleaseStgMedium

		#region OleGetClipboard
		/// <summary>
		/// [ole32.dll] The OleGetClipboard function retrieves a data object that you can use to access the contents of the clipboard.
		/// </summary>
		/// <param name="dataObject">Address of pointer variable that receives the IDataObject interface pointer. Upon successful return, the caller is responsible for eventually releasing the interface.</param>
		/// <returns>An HRESULT value that indicates success or failure. The method returns S_OK on success.</returns>
		[DllImport("ole32.dll", ExactSpelling=true, CharSet=CharSet.Auto)]
			internal static extern int OleGetClipboard(ref IntPtr dataObject);
		#endregion OleGetClipboard

		/// <summary>
		/// Gets the Windows directory, which is the directory where 
		/// Windows itself is installed.
		/// </summary>
		/// <param name="directoryBuffer">The buffer to hold the directory name.</param>
		/// <param name="bufferSize">The size of the buffer.</param>
		/// <returns>If the function succeeds, the return value is a nonzero value.</returns>
		[DllImport("kernel32.dll", CharSet=CharSet.Auto, SetLastError=true)]
			internal static extern int GetWindowsDirectory(StringBuilder directoryBuffer, int bufferSize);
		/// <summary>
		/// The GetVersionEx function obtains extended information about the version of the operating system that is currently running.
		/// </summary>
		/// <param name="osVersionInfo">[in, out] Operating system information.</param>
		/// <returns>true if the information was retrieved.</returns>
		[DllImport("kernel32.dll", CharSet=CharSet.Auto, SetLastError=true)] 
			internal static extern bool GetVersionEx(ref VersionResources.OsVersionInfo osVersionInfo);

		/// <summary>
		/// CopyImage returns a new handle the caller owns and must destroy; the source handle is
		/// left as it was.
		/// </summary>
		[DllImport("user32.dll")]
			internal static extern IntPtr CopyImage(IntPtr handle, int imageType, int width, int height, int flags);
		[DllImport("user32.dll")]
			internal static extern IntPtr CreateMenu();
		/// <summary>
		/// The callback delegate must stay referenced by the caller until EnumChildWindows returns,
		/// or the collector may reclaim it while native code still calls it.
		/// </summary>
		[DllImport("user32.dll")]
			internal static extern int EnumChildWindows(IntPtr parentHandle, ChildWindowEnumeration.EnumChildCallback callback, IntPtr lParam);
		/// <summary>
		/// The caller supplies the buffer; maxCount is in characters, so under Unicode the buffer
		/// needs twice that many bytes.
		/// </summary>
		[DllImport("user32.dll", CharSet=CharSet.Auto)]
			internal static extern int GetClassName(IntPtr hWnd, IntPtr className, int maxCount);
		[DllImport("user32.dll")]
			internal static extern int IsMenu(IntPtr hMenu);
		[DllImport("user32.dll")]
			internal static extern IntPtr GetParent(IntPtr hWnd);
		/// <summary>
		/// The pointer overloads need the point fixed or on the stack for the length of the call.
		/// </summary>
		[DllImport("user32.dll")]
			internal static extern unsafe int GetCursorPos(ScreenPoint* point);
		[DllImport("user32.dll")]
			internal static extern IntPtr WindowFromPoint(ScreenPoint point);
		[DllImport("user32.dll")]
			internal static extern unsafe int ScreenToClient(IntPtr hWnd, ScreenPoint* point);
		[DllImport("user32.dll")]
			internal static extern unsafe int ClientToScreen(IntPtr hWnd, ScreenPoint* point);
		/// <summary>
		/// The structure passed by reference must have its size field set by the caller before the
		/// call.
		/// </summary>
		[DllImport("shell32.dll", SetLastError=true)]
			internal static extern int ShellExecuteEx(ref FileRecord executeInfo);
		[DllImport("user32.dll", ExactSpelling=true, CharSet=CharSet.Auto)]
			internal static extern int GetMenuItemCount(IntPtr hMenu);
		/// <summary>
		/// GetMenuInfo reads the size field of the structure first, so it must be set to the
		/// marshalled size before the call.
		/// </summary>
		[DllImport("User32")]
			internal static extern int GetMenuInfo(IntPtr hMenu, ref MetricsBlock info);
		[DllImport("User32")]
			internal static extern int SetMenuInfo(IntPtr hMenu, ref MetricsBlock info);
		/// <summary>
		/// maxCount is in characters and includes the terminator; the buffer must hold that many
		/// characters.
		/// </summary>
		[DllImport("user32.dll", CharSet=CharSet.Auto)]
			internal static extern int GetMenuString(IntPtr hMenu, int item, IntPtr text, int maxCount, int flags);
		[DllImport("user32.dll", ExactSpelling=true, CharSet=CharSet.Auto)]
			internal static extern IntPtr GetSubMenu(IntPtr hMenu, int position);
		[DllImport("user32.dll", ExactSpelling=true, CharSet=CharSet.Auto)]
			internal static extern int DestroyMenu(IntPtr hMenu);
		[DllImport("user32.dll", ExactSpelling=true, CharSet=CharSet.Auto)]
			internal static extern int RemoveMenu(IntPtr hMenu, int position, int flags);
		[DllImport("user32.dll", CharSet=CharSet.Auto)]
			internal static extern int AppendMenu(IntPtr hMenu, int flags, IntPtr newItem, IntPtr newItemText);
		/// <summary>
		/// The allocator returned through out carries a COM reference the caller must release.
		/// </summary>
		[DllImport("shell32.dll")]
			internal static extern int SHGetMalloc(out IntPtr malloc);
		/// <summary>
		/// This import binds by ordinal rather than by name, so it depends on the export table of
		/// shell32.dll and fails with EntryPointNotFoundException if that ordinal is not exported.
		/// </summary>
		[DllImport("shell32.dll", EntryPoint="#256")]
			internal static extern int wrAgvjKqic(ref ShellItemData.ShellItemRecord item, out IntPtr result);
		[DllImport("shell32.dll")]
			internal static extern void SHChangeNotify(ShellNotifications.ShellChangeEvent eventId, ShellNotificationFlags.ShellChangeEvent flags, IntPtr item1, IntPtr item2);
		/// <summary>
		/// lParam is a pointer to a pointer; the caller owns the memory it refers to and must keep
		/// it fixed during the call.
		/// </summary>
		[DllImport("shell32.dll")]
			internal static extern unsafe IntPtr SHShellFolderView_Message(IntPtr hWnd, int message, IntPtr** lParam);
		/// <summary>
		/// The desktop folder pointer comes back AddRef'ed; GetDesktopFolder releases it once it
		/// has been wrapped.
		/// </summary>
		[DllImport("shell32.dll", ExactSpelling=true)]
			internal static extern int SHGetDesktopFolder(out IntPtr desktopFolder);
		/// <summary>
		/// fileInfoSize must equal Marshal.SizeOf of the structure, or the shell writes past or
		/// short of it.
		/// </summary>
		[DllImport("shell32.dll", CharSet=CharSet.Auto)]
			internal static extern IntPtr SHGetFileInfo(string path, uint fileAttributes, ref ProcessSnapshotEntry fileInfo, uint fileInfoSize, uint flags);
		[DllImport("shell32.dll", CharSet=CharSet.Auto)]
			internal static extern IntPtr SHGetFileInfo(IntPtr pidl, int fileAttributes, ref ProcessSnapshotEntry fileInfo, int fileInfoSize, int flags);
		/// <summary>
		/// The hook delegate must stay referenced for as long as the hook is installed. Unhook it
		/// with UnhookWindowsHookEx before the delegate is dropped.
		/// </summary>
		[DllImport("user32.dll")]
			internal static extern IntPtr SetWindowsHookEx(int hookId, HookDelegates.HookCallback callback, IntPtr module, uint threadId);
		[DllImport("user32.dll")]
			internal static extern bool UnhookWindowsHookEx(IntPtr hook);
		[DllImport("user32.dll")]
			internal static extern IntPtr GetDlgItem(IntPtr hDlg, int itemId);
		/// <summary>
		/// The counts are in characters; passing zero for wideCount makes the call return the
		/// needed size without writing anything.
		/// </summary>
		[DllImport("kernel32.dll", ExactSpelling=true, CharSet=CharSet.Unicode, SetLastError=true)]
			internal static extern int MultiByteToWideChar(int codePage, int flags, IntPtr multiByteStr, int multiByteCount, IntPtr wideStr, int wideCount);
		/// <summary>
		/// Hook procedures call this to pass the event on; skipping it hides the event from the
		/// hooks installed after this one.
		/// </summary>
		[DllImport("user32.dll")]
			internal static extern IntPtr CallNextHookEx(IntPtr hook, int code, IntPtr wParam, IntPtr lParam);
		[DllImport("kernel32.dll")]
			internal static extern uint GetCurrentThreadId();
		[DllImport("user32.dll", CharSet=CharSet.Auto)]
			internal static extern int GetWindowText(IntPtr hWnd, IntPtr text, int maxCount);
		/// <summary>
		/// Kept private because 32-bit user32.dll exports no GetWindowLongPtr entry point; callers
		/// go through GetWindowLongValue, which picks the right import.
		/// </summary>
		[DllImport("user32.dll", CharSet=CharSet.Auto)]
			private static extern IntPtr GetWindowLongPtr(IntPtr hWnd, int index);

	}
}
