using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;
using App.Interop.Data;
using App.Interop.Lists;

namespace ShellNative
{
	/// <summary>
	/// Contains shell32 function imports and related values.
	/// </summary>
	internal static class ShellFunctions
	{
		/// <summary>
		/// Filled from the string table by the static constructor before any member of this class
		/// is used.
		/// </summary>
		public static Guid ShellFolderIid;

		/// <summary>
		/// Passed by reference to GetImageList, which imports shell32 by ordinal 727 and has no
		/// exported name.
		/// </summary>
		public static Guid ShellIconIid;

		/// <summary>
		/// These flag fields are plain ints set once in the static constructor; the values are 0
		/// none, 1 small, 2 open, 3 combined and 4 size.
		/// </summary>
		public static int ShellIconOpenFlag;

		public static int ShellIconSizeFlag;

		public static int ShellIconNoneFlag;

		/// <summary>
		/// The value 3 equals the small flag (1) combined with the open flag (2).
		/// </summary>
		public static int ShellIconCombinedFlag;

		public static int ShellIconSmallFlag;

		/// <summary>
		/// The ILCombine function concatenates two item identifier lists to create a single item identifier list.
		/// </summary>
		/// <param name="A_0">The first item identifier list. This list is combined with the second list to form a single item identifier list.</param>
		/// <param name="A_1">The second of two item identifier lists that are combined to form a single item identifier list. This list is appended to the first list.</param>
		/// <returns>Returns a composite item identifier list or NULL if there was insufficient memory.</returns>
		[DllImport("shell32.dll", EntryPoint = "ILCombine")]
		public static extern IntPtr CombineIdLists(IntPtr A_0, IntPtr A_1);

		/// <summary>
		/// The GetDesktopFolder function retrieves the IShellFolder COM interface for the Desktop folder, which is the root of the Shell's namespace.
		/// </summary>
		/// <param name="A_0">When GetDesktopFolder returns, contains the Desktop folder's IShellFolder interface.</param>
		/// <returns>Returns NOERROR if successful or an error value otherwise.</returns>
		[DllImport("shell32.dll", EntryPoint = "SHGetDesktopFolder")]
		public static extern int GetDesktopFolder(ref IShellFolder A_0);

		/// <summary>
		/// Retrieves information about an object in the file system, such as a file, folder, directory, or drive root.
		/// </summary>
		/// <param name="A_0">A pointer to an item identifier list (PIDL) structure that specifies the file or folder to be used to retrieve file information.</param>
		/// <param name="A_1">The file attributes.</param>
		/// <param name="A_2">When GetFileInfoByPidl returns, contains a structure that receives the file information.</param>
		/// <param name="A_3">The size, in bytes, of the structure that receives the file information.</param>
		/// <param name="A_4">Flags that specify the file information to retrieve.</param>
		/// <returns>Returns a value whose meaning depends on the flags.</returns>
		[DllImport("shell32.dll", EntryPoint = "SHGetFileInfo")]
		public static extern IntPtr GetFileInfoByPidl(IntPtr A_0, uint A_1, out FileEntry A_2, uint A_3, ShellFileInfoFlags A_4);

		/// <summary>
		/// Retrieves information about an object in the file system, such as a file, folder, directory, or drive root.
		/// </summary>
		/// <param name="A_0">A string that contains the path and file name. Both absolute and relative paths are valid.</param>
		/// <param name="A_1">The file attributes.</param>
		/// <param name="A_2">When GetFileInfoByPath returns, contains a structure that receives the file information.</param>
		/// <param name="A_3">The size, in bytes, of the structure that receives the file information.</param>
		/// <param name="A_4">Flags that specify the file information to retrieve.</param>
		/// <returns>Returns a value whose meaning depends on the flags.</returns>
		[DllImport("shell32.dll", EntryPoint = "SHGetFileInfo")]
		public static extern IntPtr GetFileInfoByPath(string A_0, uint A_1, out FileEntry A_2, uint A_3, ShellFileInfoFlags A_4);

		/// <summary>
		/// Retrieves a system image list through the interface with the given IID.
		/// </summary>
		/// <param name="A_0">The kind of image list to retrieve.</param>
		/// <param name="A_1">The IID of the requested interface.</param>
		/// <param name="A_2">When GetImageList returns, contains the requested image list.</param>
		/// <returns>Returns NOERROR if successful or an error value otherwise.</returns>
		[DllImport("shell32.dll", EntryPoint = "#727")]
		public static extern int GetImageList(int A_0, ref Guid A_1, ref IItemCollection A_2);

		/// <summary>
		/// Retrieves the display name of an item identified by its item identifier list.
		/// </summary>
		/// <param name="A_0">The item identifier list of the item.</param>
		/// <param name="A_1">The type of display name to retrieve.</param>
		/// <param name="A_2">When GetDisplayNameFromIdList returns, contains the display name.</param>
		/// <returns>Returns NOERROR if successful or an error value otherwise.</returns>
		[DllImport("shell32.dll", EntryPoint = "SHGetNameFromIDList")]
		public static extern IntPtr GetDisplayNameFromIdList(IntPtr A_0, ShellDisplayNameKind A_1, [MarshalAs(UnmanagedType.LPWStr)] out string A_2);

		/// <summary>
		/// The SHGetPathFromIDList function converts an item identifier list to a file system path.
		/// </summary>
		/// <param name="A_0">The address of an item identifier list that specifies a file or directory location relative to the root of the namespace (the desktop).</param>
		/// <param name="A_1">The address of a buffer to receive the file system path. This buffer must be at least MAX_PATH characters in size.</param>
		/// <returns>Returns TRUE if successful, or FALSE otherwise.</returns>
		[DllImport("shell32.dll", EntryPoint = "SHGetPathFromIDList")]
		public static extern int GetPathFromIdList(IntPtr A_0, StringBuilder A_1);

		/// <summary>
		/// Retrieves the item identifier list of a special folder.
		/// </summary>
		/// <param name="A_0">The owner window handle.</param>
		/// <param name="A_1">A value that identifies the folder whose location is desired.</param>
		/// <param name="A_2">When GetSpecialFolderLocation returns, contains the item identifier list of the folder.</param>
		/// <returns>Returns S_OK if successful or an error value otherwise.</returns>
		[DllImport("shell32.dll", EntryPoint = "SHGetSpecialFolderLocation")]
		public static extern int GetSpecialFolderLocation(IntPtr A_0, ShellItemFlags A_1, ref IntPtr A_2);

		/// <summary>
		/// Initializes the <see cref="ShellFunctions"/> class.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		static ShellFunctions()
		{
			// The GUID text comes from the string table; new Guid throws FormatException if that
			// text is not in a valid GUID format, which fails the whole type initializer.
			ShellFunctions.ShellFolderIid = new Guid(ResourceStrings.StringTable.dlkG5CVw4QA(2086));
			ShellFunctions.ShellIconIid = new Guid(ResourceStrings.StringTable.dlkG5CVw4QA(2162));
			// These assignments run in the type initializer, so the values are fixed before any
			// import in this class is first called.
			ShellFunctions.ShellIconOpenFlag = 2;
			ShellFunctions.ShellIconSizeFlag = 4;
			ShellFunctions.ShellIconNoneFlag = 0;
			ShellFunctions.ShellIconCombinedFlag = 3;
			ShellFunctions.ShellIconSmallFlag = 1;
		}
	}
}
