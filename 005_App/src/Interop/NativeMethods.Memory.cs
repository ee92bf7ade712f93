using System;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel.Design;
using Microsoft.Win32.SafeHandles;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using Shell.Handles;
using Interop.Pages;
using Interop.DataTransfer;

namespace Interop {
	internal partial class NativeMethods {

		/// <summary>
		/// The CreateStreamOnHGlobal function creates a stream object that uses an HGLOBAL memory handle to store the stream contents. 
		/// </summary>
		/// <param name="memoryHandle">[] Handle of the global memory block to be used for storing the stream contents.</param>
		/// <param name="isDeleteOnRelease">[] TRUE, the memory memoryHandle be freed based on below</param>
		/// <param name="streamPtr">[] The function fills in this parameter. The resulting stream object filled in by the function supports both the IStream and ISequentialStream interfaces.</param>
		/// <returns>Value indicating success or failure.</returns>
		[DllImport("ole32.dll")]
			public static extern int CreateStreamOnHGlobal(IntPtr memoryHandle,bool isDeleteOnRelease,ref IntPtr streamPtr);
			/// <summary>
			/// The SendMessage function sends the specified message to a window or windows.
			/// </summary>
		[DllImport("user32.dll")]
			public static extern IntPtr SendMessage(IntPtr messageHandle, int message, IntPtr wparam, IntPtr lparam);		
		/// <summary>
		/// The SendMessage function sends the specified message to a window or windows. 
		/// </summary>
		/// <param name="hWnd">[in] Handle to the window that receives the message.</param>
		/// <param name="Msg">[in] Message to be sent.</param>
		/// <param name="wparam">[in, out] Structure passed with the message.</param>
		/// <param name="lparam">[in] Buffer passed with the message.</param>
		[DllImport("user32.dll")]
			public static extern IntPtr SendMessage(IntPtr hWnd,int Msg,ref Placement wparam,IntPtr lparam);
		/// <summary>
		/// The string is marshalled with the default ANSI character set because no CharSet is
		/// given.
		/// </summary>
		[DllImport("shell32.dll")]
			internal static extern int SHGetIconOverlayIndex(string pszIconPath, int iIconIndex);
		/// <summary>
		/// The SHGetPathFromIDList function converts an item identifier list to a file system path. 
		/// </summary>
		/// <param name="itemIdList">[in] Address of an item identifier list that specifies a file or directory location relative to the root of the name space (the desktop).</param>
		/// <param name="destinationPath">[out] Buffer that receives the file system path.</param>
		/// <returns>true, IDList pszPath be a valid path</returns>
		[DllImport("shell32.dll")]
			public static extern int SHGetPathFromIDList(IntPtr itemIdList, StringBuilder destinationPath);
		/// <summary>The SHGetPathFromIDList function converts an item identifier list to a file system path. </summary>
		/// <param name="itemIdList">[in] Address of an item identifier list that specifies a file or directory location relative to the root of the name space (the desktop).</param>
		/// <param name="destinationPath">[out] Buffer that receives the file system path.</param>
		/// <returns>true, IDList pszPath be a valid path</returns>
		[DllImport("shell32.dll", CharSet = CharSet.Auto)]
			public static extern int SHGetPathFromIDList(IntPtr itemIdList, IntPtr destinationPath);
		/// <summary>
		///  The SHBindToParent function retrieves the parent shell folder and obtains the relative PIDL of a specified item.
		/// </summary>
		[DllImport("shell32.dll", CharSet = CharSet.Auto)]
			public static extern int SHBindToParent(IntPtr folderPidl, 
			ref Guid refiid,
			ref IntPtr parentFolder, 
			ref IntPtr relatedPidl);

		/// <summary>
		/// The returned item list is allocated by the shell and must be freed by the caller with
		/// the COM task allocator.
		/// </summary>
		[DllImport("shell32.dll", CharSet = CharSet.Auto)]
			public static extern IntPtr ILCreateFromPath(string path);

		#region GlobalReAlloc
		/// <summary>
		/// The GlobalReAlloc function changes the size or attributes of a specified global memory object.
		/// </summary>
		/// <param name="memoryHandle">HGLOBAL handle of global memory object to reallocate.</param>
		/// <param name="byteCount">Number of bytes to reallocate.</param>
		/// <param name="uFlags">GMEM_DDESHARE: Allocates memory that DDE can share.</param>
		/// <returns>NULL, the failure value is NULL. To get extended error information, call GetLastError.</returns>
		[DllImport("kernel32.dll", ExactSpelling = true, CharSet = CharSet.Auto)]
			public static extern IntPtr GlobalReAlloc(HandleRef memoryHandle, int byteCount, int uFlags);
		#endregion GlobalReAlloc
		#region GlobalLock
		/// <summary>
		/// The GlobalLock function locks a global memory object and returns a pointer to its first byte.
		/// </summary>
		/// <overloads>Locks a global memory object and returns a pointer to its first byte. </overloads>		
		/// <param name="memoryHandle">HGLOBAL handle of the global memory object to be locked.</param>
		/// <returns>Pointer to the first byte of the memory block,NULL if the memory was not successfully locked.</returns>
		[DllImport("kernel32.dll", ExactSpelling=true, CharSet=CharSet.Auto)]	
			public static extern IntPtr GlobalLock(HandleRef memoryHandle);
		/// <overloads>Locks a global memory object and returns a pointer to its first byte. </overloads>		
		/// <summary>
		///  You can use the GlobalLock function to obtain a pointer to the first byte of a global memory object.
		/// </summary>
		/// <param name="memoryHandle">Handle to the global memory object.</param>
		/// <returns>If the function succeeds, the return value is a pointer to the first byte of the memory block.</returns>
		[DllImport("kernel32.dll", ExactSpelling = true, CharSet = CharSet.Auto)]
			public static extern IntPtr GlobalLock(IntPtr memoryHandle);

		#endregion GlobalLock

		#region GlobalSize
		/// <summary>
		/// You can use the GlobalSize function to retrieve the current size of the specified global memory object.
		/// </summary>
		/// <param name="memoryHandle">Handle to the global memory object.</param>
		/// <returns>If the function succeeds, the return value is the size, in bytes, of the specified global memory object.</returns>
		[DllImport("kernel32.dll", ExactSpelling=true, CharSet=CharSet.Auto)]
			public static extern int GlobalSize(HandleRef memoryHandle);
#endregion GlobalSize
#region GlobalUnlock
		/// <summary>
		/// The GlobalUnlock function decrements the lock count associated 
		/// with a memory object that was allocated with GMEM_MOVEABLE. This function has no effect on memory objects allocated with GMEM_FIXED.
		/// </summary>
		/// <param name="memoryHandle">Handle to the global memory object.</param>
		/// <returns>false, unlocked</returns>
		[DllImport("kernel32.dll", ExactSpelling=true, CharSet=CharSet.Auto)]
			public static extern bool GlobalUnlock(IntPtr memoryHandle);
#endregion GlobalUnlock

		/// <summary>
		/// The CreateILockBytesOnHGlobal function creates a new ILockBytes memory object based on an existing global memory handle.
		/// </summary>
		[DllImport("ole32.dll",CharSet = CharSet.Auto)]
			public static extern int CreateILockBytesOnHGlobal( IntPtr handle , 
                      int isDeleteOnRelease , out IntPtr ppLkbyt);

		/// <summary>
		/// The StgCreateDocfileOnILockBytes function opens a new root storage objects.
		/// </summary>
		/// <param name="lockBytesPtr">  Points to ILockBytes object on which the compound file will be created. </param>
		/// <param name="dwMode">
		/// STGM_CREATE [in], Directs Docfile implementation to overwrite        any pre-existing storage if one is present at the first 
		/// wcsName parameter.
		/// 
		/// STGM_DELETEONRELEASE = 0x04000000 [in], Directs Docfile implementation not to flush the root storage's stream buffers to disk on a Release call.
		/// 
		/// STGM_DIRECT = 0x00000 [in], Indicates that each change to a storage or stream element is written
		/// as it occurs.
		/// 
		/// STGM_FAILIFTHERE = 0x00000 [in], Specifies that the function will fail if an existing compound file is open with conflicting access or sharing values.
		/// 
		/// STGM_NOSCRATCH = 0x00100000 [in], Produces a file that cannot be reverted to its previous
		/// state.
		/// 
		/// STGM_NOSNAPSHOT = 0x00200000 [in], Instructs the system to throw away any snapshots to make
		/// space for a new file. This new file cannot be reverted.
		/// 
		/// STGM_READ = 0x00000000 [in], Indicates that the object is to be created with read-only access.
		/// 
		/// STGM_READWRITE = 0x00000002 [in], Indicates that the object is to be created with read-write
		/// access.
		/// 
		/// STGM_SHARE_DENY_NONE = 0x00000040 [in], Indicates that the object is to be created with permissions
		/// that permit other processes to read from, or write to, the object while the caller is accessing the object.
		/// 
		/// STGM_SHARE_DENY_READ = 0x00000030 [in], Indicates that the object is to be created without permissions
		/// that support read access for other processes while the caller is accessing the object.
		/// 
		/// STGM_SHARE_DENY_WRITE = 0x00000020 [in], Indicates that the object is to be created without permissions
		/// that support write access for other processes while the caller is accessing the object.
		/// 
		/// STGM_SHARE_EXCLUSIVE = 0x00000010 [in], Indicates that the object is to be created without permissions
		/// for other processes to share read or write access while the caller has the object open.
		/// 
		/// STGM_SIMPLE = 0x08000000 [in], Indicates that the caller wants to use a compound file as a
		/// simple stream, with fewer features; this is most useful with small compound files
		/// 
		/// STGM_TRANSACTED = 0x00010000 [in], Specifies that the function is to create the new file as a
		/// transacted file.
		/// 
		/// STGM_WRITE = 0x00000001 [in], Indicates that the object is to be created with write permission.
		/// </param>
		/// <param name="reserved">
		/// This parameter is optional and is usually zero.    If specified, reserved must be set to zero.
		/// </param>
		/// <param name="ppStrg"> 
		/// [out] Points to return storage object created on the specified byte array object. 
		/// </param>
		[DllImport("ole32.dll",CharSet = CharSet.Auto)]
			public static extern int StgCreateDocfileOnILockBytes(IntPtr lockBytesPtr, 
                               uint dwMode , uint reserved, out IntPtr ppStrg) ; 

		/// <summary>
		/// The GetHGlobalFromILockBytes function retrieves the global memory handle to the byte array owned by an ILockBytes implementation created by using CreateILockBytesOnHGlobal.
		/// </summary>
		/// <param name="lockBytesPtr">[in] ILockBytes pointer returned from the CreateILockBytesOnHGlobal function. Cannot be NULL.</param>
		/// <param name="memoryHandle">[out] Global memory handle associated with the ILockBytes instance. </param>
		[DllImport("ole32.dll",CharSet = CharSet.Auto)]
			public static extern int GetHGlobalFromILockBytes(IntPtr lockBytesPtr, out IntPtr memoryHandle) ;

		/// <summary>
		/// [kernel32.dll] The RtlMoveMemory function moves a block of memory from one location to another. This function is deprecated; use CopyMemory (MoveMemory) instead. 
        /// To compile an application that uses this function, define _WIN32_WINNT as 0x0500 or later. 
        /// For more information, see Using the Windows Headers.
		/// </summary>
		/// <overloads>The RtlMoveMemory function moves a block of memory from one location to another. This function is deprecated; use CopyMemory (MoveMemory) instead.</overloads>
		/// <param name="pointer">[in] Pointer to the starting address of the copied block's destination</param>
		/// <param name="chars">[in] Pointer to the starting address of the block of memory to copy</param>
		/// <param name="size">[in] Size, in bytes, of the block of memory to copy.</param>
		[DllImport("kernel32.dll", ExactSpelling=true, CharSet=CharSet.Unicode)]
			public static extern void RtlMoveMemory(IntPtr pointer, char[] chars, int size);
		/// <param name="pointer">[in] Pointer to the starting address of the copied block's destination</param>
		/// <param name="chars">[in] String copied as ANSI characters.</param>
		/// <param name="size">[in] Size, in bytes, of the block of memory to copy.</param>
		[DllImport("kernel32.dll", EntryPoint = "RtlMoveMemory", ExactSpelling = true, CharSet = CharSet.Ansi)]
			public static extern void RtlMoveMemoryAnsi(IntPtr pointer, string chars, int size);
		/// <summary>
		/// Passing zero for bufferBytes with a null array returns the byte count needed. With chars
		/// = -1 the count includes the terminator.
		/// </summary>
		[DllImport("kernel32.dll", ExactSpelling  = true, CharSet = CharSet.Unicode )]
			public static extern int WideCharToMultiByte( 
				int codePage,
				int flags,
				[MarshalAs(UnmanagedType.LPWStr)] string wideStr,
				int chars,
				[Out, In] byte[] pOutBytes,
				int bufferBytes,
				IntPtr defaultChar,
				IntPtr pDefaultUsed
				) ;

		#region GlobalUnlock
		/// <summary>
		/// The GlobalUnlock function decrements the lock count associated with a global memory object.
		/// </summary>
		/// <param name="memoryHandle">HGLOBAL handle of the global memory object to be unlocked.</param>
		/// <returns>false, unlocked</returns>
		[DllImport("kernel32.dll", ExactSpelling=true, CharSet=CharSet.Auto)]	
			public static extern bool GlobalUnlock(HandleRef memoryHandle);
#endregion GlobalUnlock

		/// <summary>
		/// size is in bytes and must not exceed the array length or the memory at pointer, because
		/// nothing checks the bounds.
		/// </summary>
		[DllImport("kernel32.dll", ExactSpelling = true)]
			public static extern void RtlMoveMemory(IntPtr pointer , byte[] bytes , int size) ;

		#region RtlMoveMemory
		/// <overloads>The RtlMoveMemory function moves a block of memory from one location to another. This function is deprecated; use CopyMemory (MoveMemory) instead.</overloads>
		/// <param name="pointer">[in] Pointer to the starting address of the copied block's destination</param>
		/// <param name="chars">[in] Pointer to the starting address of the block of memory to copy</param>
		/// <param name="size">[in] Size, in bytes, of the block of memory to copy.</param>
		[DllImport("kernel32.dll", ExactSpelling=true, CharSet=CharSet.Unicode)]
			public static extern void RtlMoveMemory(IntPtr pointer,string chars, int size);
#endregion RtlMoveMemory

			#region GlobalAlloc
		/// <summary>
		/// allocates the specified number of bytes from the heap.
		/// </summary>
		/// <overloads>allocates the specified number of bytes from the heap.</overloads>
		/// <param name="uFlags">flags GHND (0x0042)</param>
		/// <param name="byteCount">Number of bytes to be allocated.</param>
		/// <returns>Handle to the newly allocated memory block, null on failure, Get Last Error</returns>
		[DllImport("kernel32.dll", ExactSpelling=true, CharSet=CharSet.Auto)]	
			public static extern IntPtr GlobalAlloc(int uFlags, int byteCount);
#endregion GlobalAlloc
#region GlobalFree
		/// <summary>
		///  frees the specified global memory object.
		/// </summary>
		/// <param name="memoryHandle">Handle to the global memory object.</param>
		/// <returns>null, success</returns>
		[DllImport("kernel32.dll", ExactSpelling=true, CharSet=CharSet.Auto)]
			public static extern IntPtr GlobalFree(HandleRef memoryHandle) ;
#endregion GlobalFree

		#region lstrlen
		/// <summary>
		/// string length
		/// </summary>
		/// <param name="str">String to be examined.</param>
		/// <returns>Zero, empty</returns>
		[DllImport("kernel32.dll",CharSet=CharSet.Auto)]
			public static extern int lstrlen(string str);
		#endregion lstrlen


		#region AssocCreate
		/// <summary>
		/// The method retrieves a query service object that locates objects that are associated with a given handler.
		/// </summary>
		/// <param name="clsid">[in] Specifying CLSID_QueryAssociations.</param>
		/// <param name="riid">[in] The desired interface identifier.</param>
		/// <param name="assocEnumerator">[retval][out] A value of type void**. If successful, the function returns the requested interface of the query service.</param>
		/// <returns>If this function succeeds, it returns S_OK. Otherwise, it returns an HRESULT error code.</returns>
		[DllImport("shlwapi.dll")]
			public static extern int AssocCreate(Guid clsid,ref Guid riid, out IPageStore assocEnumerator);
#endregion AssocCreate

		/// <overloads>	The CopyMemory function copies memory from a source to a destination.</overloads>
		/// <param name="dest">A pointer to the starting address of the copied block's destination.</param>
		/// <param name="src">A pointer to the starting address of the block of memory to copy.</param>
		/// <param name="cb">The size, in bytes, of the block of memory to copy.</param>
		[DllImport("kernel32.dll", EntryPoint = "RtlMoveMemory", CharSet = CharSet.Auto)]
			public static extern void CopyMemory(IntPtr dest, IntPtr src, int cb);
		/// <summary>
		/// [ole32.dll] The OleSetClipboard function places a pointer to a specified data object onto the clipboard, 
		/// thereby making the data object accessible to the OleGetClipboard function.
		/// </summary>
		/// <param name="dataObject">Pointer to the data object from which the clipboard object is to be retrieved. If dataObject is NULL, the clipboard is emptied.</param>
		/// <returns>An HRESULT value that indicates success or failure. The method returns S_OK on success.</returns>
		[DllImport("ole32.dll", ExactSpelling = true, CharSet = CharSet.Auto)]
			public static extern int OleSetClipboard(IDataExchange dataObject);

		/// <summary>
		///  The RegEnumKeyEx function enumerates subkeys of the specified open registry key. The method copies the name of the specified subkey into a buffer. 
		/// </summary>
		/// <param name="subKey">[in] Handle to the key to enumerate. </param>
		/// <param name="index">[in] Index of the subkey to retrieve.</param>
		/// <param name="subKeyName">[out] Pointer to a buffer that receives the name of the subkey.</param>
		/// <param name="lpcbName">[in, out] Pointer to a variable that specifies the size, in TCHARs, of the buffer(subKeyName)</param>
		/// <param name="lpReserved">[in] Reserved; must be NULL.</param>
		/// <param name="lpClass">[in, out, optional] Pointer to a buffer that receives the subkey's class string, including the terminating null character. </param>
		/// <param name="lpClassLength">[in, out, optional] Pointer to a variable that specifies the size, in bytes, of the buffer</param>
		/// <param name="lpLastWriteTime">[in] Pointer to a variable that receives the last time the subkey or any of its values changed.</param>
		/// <returns>If the function succeeds, the return value is ERROR_SUCCESS.</returns>
		[DllImport("advapi32.dll", CharSet=CharSet.Auto)]
			public static extern int RegEnumKeyEx(IntPtr subKey, int index, IntPtr subKeyName, ref int lpcbName,IntPtr lpReserved, IntPtr lpClass, IntPtr lpClassLength, ref Win32Time.FileTime lpLastWriteTime);

		/// <summary>
		/// The RegOpenKeyEx function opens the specified registry key.
		/// </summary>
		/// <overloads>The RegOpenKeyEx function opens the specified registry key. </overloads>
		/// <param name="baseKey">
		/// HKEY_CLASSES_ROOT (0x80000000)
		///  Registry entries subordinate to this key define types (or classes) of documents and the properties associated with those types.  Shell and COM applications use the information stored under this key. This key actually maps to the \Software\Classes key of the HKEY_LOCAL_MACHINE key. Therefore, writing to this key affects all users. This key is provided solely for compatibility with Windows 3.1. 
		///  HKEY_CURRENT_USER (0x80000001)
		///  Registry entries subordinate to this key define the preferences of the current user.  These preferences include the settings of environment variables, data about program groups, colors, printers, network connections, and application preferences.  This key maps to the \<Currentusersubkey>  registry key of the HKEY_USERS key.  
		///  HKEY_LOCAL_MACHINE (0x80000002)
		///  Registry entries subordinate to this key define the physical state of the computer, including data about the bus type, system memory, and installed hardware and software. 
		///  HKEY_USERS (0x80000003)
		///  Registry entries subordinate to this key define the default user configuration for new users on the local computer and the user configuration for the current user.  
		///  HKEY_CURRENT_CONFIG (0x80000005)
		///  Contains information about the current hardware profile of the local computer system. 
		///  HKEY_DYN_DATA (0x80000006)
		///  This key is not used in versions of Windows after Windows 98. 
		/// </param>
		/// <param name="subKey">Name of the registry subkey to be opened.</param>
		/// <param name="options">Reserved; must be zero.</param>
		/// <param name="samDesired">
		/// [in] Mask that specifies the desired access rights to the key to be opened. The function will fail if the security descriptor of the key denies the caller the specified access. This parameter can be one or more of the following values.  
		/// 
		/// KEY_ALL_ACCESS (0xF003F) [in], Combines the STANDARD_RIGHTS_REQUIRED, KEY_QUERY_VALUE, KEY_SET_VALUE, KEY_CREATE_SUB_KEY, KEY_ENUMERATE_SUB_KEYS, KEY_NOTIFY and KEY_CREATE_LINK access rights.
		/// 
		/// KEY_CREATE_LINK (0x0020) [in], Reserved for system use.
		/// 
		/// KEY_CREATE_SUB_KEY (0x0004) [in], Required to create a subkey of a registry key.
		/// 
		/// KEY_ENUMERATE_SUB_KEYS (0x0008) [in], Required to enumerate the subkeys of a registry key.
		/// 
		/// KEY_EXECUTE (0x20019) [in], Equivalent to KEY_READ.
		/// 
		/// KEY_NOTIFY (0x0010) [in], Required to request change notifications for a registry key or for subkeys of a registry key.
		/// 
		/// KEY_QUERY_VALUE (0x0001) [in], Required to query the values of a registry key.
		/// 
		/// KEY_READ (0x20019) [in],  Combines the STANDARD_RIGHTS_READ, KEY_QUERY_VALUE, KEY_ENUMERATE_SUB_KEYS, and KEY_NOTIFY values.
		/// 
		/// KEY_SET_VALUE (0x0002) [in], Required to create, delete, or set a registry value.
		/// 
		/// KEY_WOW64_32KEY (0x0200) [in], Indicates that an application on 64-bit Windows should operate on the 32-bit registry view. This flag is ignored by 32-bit Windows.
		/// This flag must be combined using the OR operator with the other flags in this table that either query or access registry values.
		/// Windows 2000/NT:  This flag is not supported.
		/// 
		/// KEY_WOW64_64KEY (0x0100) [in], Indicates that an application on 64-bit Windows should operate on the 64-bit registry view. This flag is ignored by 32-bit Windows.
		/// This flag must be combined using the OR operator with the other flags in this table that either query or access registry values.
		/// Windows 2000/NT:  This flag is not supported.
		/// KEY_WRITE (0x20006) [in], Combines the STANDARD_RIGHTS_WRITE, KEY_SET_VALUE, and KEY_CREATE_SUB_KEY access rights.
		/// </param>
		/// <param name="retKey">[out] Pointer to a variable that receives a handle to the opened key</param>
		/// <returns>error, nonzero error code defined in Winerror.h</returns>
		[DllImport("advapi32.dll",CharSet=CharSet.Auto)]
			public static extern int RegOpenKeyEx(IntPtr baseKey,string subKey , int options , int samDesired,ref IntPtr retKey) ;
		/// <overloads>The RegOpenKeyEx function opens the specified registry key. </overloads>
		/// <param name="baseKey">
		/// HKEY_CLASSES_ROOT (0x80000000)
		///  Registry entries subordinate to this key define types (or classes) of documents and the properties associated with those types.  Shell and COM applications use the information stored under this key. This key actually maps to the \Software\Classes key of the HKEY_LOCAL_MACHINE key. Therefore, writing to this key affects all users. This key is provided solely for compatibility with Windows 3.1. 
		///  HKEY_CURRENT_USER (0x80000001)
		///  Registry entries subordinate to this key define the preferences of the current user.  These preferences include the settings of environment variables, data about program groups, colors, printers, network connections, and application preferences.  This key maps to the \<Currentusersubkey>  registry key of the HKEY_USERS key.  
		///  HKEY_LOCAL_MACHINE (0x80000002)
		///  Registry entries subordinate to this key define the physical state of the computer, including data about the bus type, system memory, and installed hardware and software. 
		///  HKEY_USERS (0x80000003)
		///  Registry entries subordinate to this key define the default user configuration for new users on the local computer and the user configuration for the current user.  
		///  HKEY_CURRENT_CONFIG (0x80000005)
		///  Contains information about the current hardware profile of the local computer system. 
		///  HKEY_DYN_DATA (0x80000006)
		///  This key is not used in versions of Windows after Windows 98. 
		/// </param>
		/// <param name="subKey">[in, optional] Pointer to a null-terminated string containing the name of the subkey to open.</param>
		/// <param name="options">[in] Reserved; must be zero.</param>
		/// <param name="samDesired">[in] Mask that specifies the desired access rights to the key to be opened. The function will fail if the security descriptor of the key denies the caller the specified access. </param>
		/// <param name="retKey">[out] Pointer to a variable that receives a handle to the opened key</param>
		/// <returns>If the function succeeds, the return value is ERROR_SUCCESS. If the function fails, it returns a nonzero error code defined in Winerror.h. </returns>
		[DllImport("advapi32.dll",CharSet=CharSet.Auto)]
			public static extern int RegOpenKeyEx(IntPtr baseKey,IntPtr subKey , int options , int samDesired,ref IntPtr retKey) ;

		/// <overloads>The RegCloseKey function releases a handle to the specified registry key. </overloads>
		/// <param name="hKey">[in] Handle to the key to be closed. </param>
		[DllImport("advapi32.dll", ExactSpelling = true)]
			public static extern int RegCloseKey(IntPtr hKey);

		/// <overloads>The RegQueryValueEx function retrieves the type and data for a specified value name associated with an open registry key.</overloads>
		/// <param name="key">[in] Handle to an open key. </param>
		/// <param name="name">[in] Pointer to a null-terminated string containing the name of the value to query. ).</param>
		/// <param name="reserved">[optional]Reserved; must be NULL.</param>
		/// <param name="valueType">[optional][out] Pointer to a variable that receives a code indicating the type of data stored in the specified value.</param>
		/// <param name="data">[optional][out] Pointer to a buffer that receives the value's data.</param>
		/// <param name="pointerSize">[optional][in, out] Pointer to a variable that specifies the size of the buffer pointed to by the lpData parameter, in bytes.</param>
		/// <returns>If the function succeeds, the return value is ERROR_SUCCESS.</returns>
		 [DllImport("advapi32.dll", CharSet=CharSet.Auto)]
			  public static extern int RegQueryValueEx (IntPtr key ,IntPtr name ,IntPtr reserved, IntPtr valueType, IntPtr data,ref int pointerSize);
		/// <overloads>The RegQueryValueEx function retrieves the type and data for a specified value name associated with an open registry key.</overloads>
		/// <param name="key">[in] Handle to an open key. </param>
		/// <param name="name">[in] Pointer to a null-terminated string containing the name of the value to query. ).</param>
		/// <param name="reserved">[optional]Reserved; must be NULL.</param>
		/// <param name="valueType">[optional][out] Pointer to a variable that receives a code indicating the type of data stored in the specified value.</param>
		/// <param name="data">[optional][out] Pointer to a buffer that receives the value's data.</param>
		/// <param name="pointerSize">[optional][in, out] Pointer to a variable that specifies the size of the buffer pointed to by the lpData parameter, in bytes.</param>
		 [DllImport("advapi32.dll", CharSet=CharSet.Auto)]
			  public static extern int RegQueryValueEx (IntPtr key ,string name ,IntPtr reserved, ref int valueType , IntPtr data, ref int pointerSize);			
			  
			  
			  
		/// <summary>
		/// The CryptReleaseContext function releases the handle of a cryptographic service provider (CSP) and a key container.
		/// </summary>
		/// <param name="hProv">[in] Handle of the cryptographic service provider (CSP) to be released. </param>
		/// <param name="dwFlags">[in] This parameter is reserved for future use and must be zero if no value is assigned.</param>
		/// <returns>If the function succeeds, the return value is nonzero (TRUE).</returns>
		[DllImport("advapi32.dll",CharSet=CharSet.Auto,ExactSpelling=true)]
			public static extern bool CryptReleaseContext (IntPtr hProv, int dwFlags);
		/// <summary>
		/// The CryptVerifySignature function verifies the signature of a hash object.
		/// </summary>
		/// <param name="hHash">[in] Handle of a hash object</param>
		/// <param name="pbSignature">[in] Pointer to the signature to be verified. The signature must first be converted from big endian to little endian byte ordering.</param>
		/// <param name="signatureLen">[in] Length, in bytes, of the signature data.</param>
		/// <param name="hPubKey">[in] Handle of a cryptographic provider of a public key to use to decrypt the signature. </param>
		/// <param name="sDescription">[in] Pointer to a string that describes the data that is signed. This parameter can be NULL.</param>
		/// <param name="dwFlags">[in] This parameter is used to indicate a number of different conditions. This mechanism must be provided for future growth. </param>
		[DllImport("advapi32.dll", CharSet=CharSet.Auto)]
			public static extern bool CryptVerifySignature(IntPtr hHash,IntPtr pbSignature,int signatureLen,IntPtr hPubKey,IntPtr sDescription,int dwFlags);
		/// <summary>
		/// The CryptDestroyKey function releases the handle referenced by the hKey parameter.
		/// </summary>
		/// <param name="hKey">[in] Handle of the key to be destroyed. </param>
		[DllImport("advapi32.dll",ExactSpelling=true,CharSet=CharSet.Auto)]
			public static extern bool CryptDestroyKey(IntPtr hKey);
		/// <summary>
		/// The CryptImportKey function transfers a cryptographic key from a key BLOB into a cryptographic service provider (CSP).
		/// </summary>
		/// <param name="hCryptoProv">[in] Handle of a cryptographic service provider (CSP). </param>
		/// <param name="data">[in] Pointer to a key BLOB from which to import the key.</param>
		/// <param name="dataLength">[in] Size, in bytes, of the key BLOB referenced by pbData.</param>
		/// <param name="hcryptoPubKey">[in] Handle of the cryptographic key to use for decrypting the imported key, when a key BLOB is decrypted when it is imported.</param>
		/// <param name="flags">[in] Determines options if bits are set.</param>
		/// <param name="hKey">[out] Pointer to a variable in which the function places the handle of the imported key.</param>
		[DllImport("advapi32.dll",ExactSpelling=true,CharSet=CharSet.Auto)]
			public static extern bool CryptImportKey(IntPtr hCryptoProv , IntPtr data, int dataLength, IntPtr hcryptoPubKey, int flags, ref IntPtr hKey);
		/// <summary>
		/// The CryptHashData function adds data to a specified hash object.
		/// </summary>
		/// <param name="hHash">[in] Handle of a hash object. </param>
		/// <param name="bData">[in] Pointer to a buffer containing the data to be added to the hash object.</param>
		/// <param name="dataLength">[in] Number of bytes of data to add.</param>
		/// <param name="flags">[in] flags bit field being used by the application.</param>
		[DllImport("advapi32.dll",ExactSpelling=true,CharSet=CharSet.Auto)]
			public static extern bool CryptHashData(IntPtr hHash , IntPtr bData,int dataLength,int flags);
		/// <summary>
		/// The CryptDestroyHash function destroys the hash object referenced by the hHash parameter.
		/// </summary>
		/// <param name="hHash">[in] Handle of the hash object to be destroyed.</param>
		[DllImport("advapi32.dll",ExactSpelling=true,CharSet=CharSet.Auto)]
		    public static extern bool CryptDestroyHash(IntPtr hHash);
		/// <summary>
		/// The CryptCreateHash function initiates the hashing of a stream of data. This function creates and returns to the calling application a handle to a CSP hash object. 
		/// </summary>
		/// <overloads>The CryptCreateHash function initiates the hashing of a stream of data. This function creates and returns to the calling application a handle to a CSP hash object. </overloads>
		/// <param name="hProv">[in] Handle of a CSP. </param>
		/// <param name="algID">[in] Constant value of type ALG_ID that identifies the hash algorithm to be used. </param>
		/// <param name="hKey">[in] Handle of a key used to populate the hash object with its initial value.</param>
		/// <param name="flags">[in] This parameter may not be used and must be set to zero.</param>
		/// <param name="hHash">[out] Pointer to a variable that receives a handle to the new cryptographic service provider (CSP) hash object.</param>
		[DllImport("advapi32.dll",ExactSpelling=true,CharSet=CharSet.Auto)]
			public static extern bool CryptCreateHash(IntPtr hProv,int algID,IntPtr hKey,int flags,ref IntPtr hHash);
		///	<summary>
		/// The CryptAcquireContext function is used to acquire a handle to a particular key container within a particular cryptographic service provider (CSP).
		///	</summary>
		/// <param name="phProv">[out] Address of the handle of the CSP.</param>
		/// <param name="container">
		/// [in] You can use this parameter to specify the key container, the name of which is also referred to as a container. 
		/// If the pszContainer string is empty (""), a container name based on the current user name will be used.
		/// </param>
		/// <param name="provider">
		/// [in] Pointer to a null-terminated string that specifies the name of the requested CSP. 
		/// This parameter must be NULL if you are requesting the default provider.</param>
		/// <param name="dwProvType">
		/// [in] type of Cryptographic Service Provider. To specify a CSP type, set to one of the following predefined CSP types.
		/// Microsoft DSS Signature Provider
		/// PROV_DSS
		/// 3
		/// Provides ANSI X9.31 key exchange, FIPS 186-2 signatures, and general encryption.
		/// Windows 2000/XP:  Not supported.
		/// 
		/// 
		/// Microsoft Base Cryptographic Provider v1.0
		/// PROV_RSA_FULL
		/// 1
		/// Superset of PROV_RSA that supports all of the general encryption capabilities contained in the more advanced CSPs.
		/// 
		/// 
		/// Microsoft Strong Cryptographic Provider
		/// PROV_RSA_FULL
		/// 1
		/// Extended CSP, superset of PROV_RSA_FULL that uses a larger key length.
		/// 
		/// 
		/// Microsoft DH Key Exchange and Signature Provider
		/// PROV_RSA_SCHANNEL
		/// 12
		/// Provides Diffie-Hellman key exchange, DSA signatures, and general encryption.
		/// 
		/// 
		/// Microsoft RSA Scharnnel Cryptographic Provider
		/// PROV_DSS_DH
		/// 13
		/// this constant is obsolete.
		/// 
		/// </param>
		/// <param name="flags">
		/// [in] flags indicate special processing to be used while acquiring a context handle to the CSP and key container.
		/// 
		/// CRYPT_NEWKEYSET (0x00000008) [in], Creates a new key container with the name specified by pszContainer. If pszContainer is NULL, a key container with a name based on the current user logon name is created. If a key container already exists, this flag causes CryptAcquireContext to fail. If this flag is not specified, the key container specified by pszContainer must already exist or the function will fail.
		/// 
		/// CRYPT_DELETEKEYSET (0x00000010) [in], Deletes the key container specified by pszContainer. Once the key container is deleted, no other application can access it.
		/// Note that the phProv handle value does need to be freed and can be purely a local variable 
		/// that is discarded when it leaves scope.
		/// 
		/// CRYPT_MACHINE_KEYSET (0x00000020) [in], Specifies that the key container is to be opened or created as the local machine instead of the current user. This flag can only be set by members of the Administrators group. If applications need to access the key container by using the CryptoAPI 1.0 feature CRYPT_MACHINE_DEFAULT, this flag must be set for both CryptAcquireContext and the function CryptGet/SetProvParam, which they would use to set that feature.
		/// CRYPT_SILENT (0x00000040) [in], Specifies that the application cannot display any user interface. This flag must be set when the CSP is operating in a service process.
		/// If the user specified by pszContainer does not have a signature private/public key pair enabled, this call returns TRUE, but the creation of a signature on the returned context will fail.
		///  VERIFYCONTEXT (0xF0000000) [in], This flag applies to all CSPs. It specifies that no private key access is required. Only public key operations are allowed.
		/// In this case, the keyType parameter is ignored by the CSP.
		/// </param>
		/// <returns>true, successful</returns>
		[DllImport("advapi32.dll",CharSet=CharSet.Auto)]
		    public static extern bool CryptAcquireContext( 
				 ref IntPtr phProv,
				 string container ,
				 string provider,
				 int dwProvType , 
				 uint flags
				 ) ;
		/// <summary>
		/// The GetMenuDefaultItem function determines the default menu item on the specified menu.
		/// </summary>
		/// <param name="hMenu"> [in] Handle to the menu to be examined. </param>
		/// <param name="bByPos">
		/// Retrieves information about the menu item, by its position, not by its command identifier. 
		/// This value must be zero (FALSE) if you retrieve information by the command identifier. 
		/// If this value is nonzero (TRUE), and the command identifier of an item in the menu is (UINT)-1, the function searches for a default item with a command identifier of (UINT)-1. 
		/// </param>
		/// <param name="uFlags">
		/// Specifies how the function searches for the default item. 
		/// This parameter is a combination of the following values.
		///   GMDI_GOINTOPOPUPS (0x2)
		///  If the default item is a submenu, the function recursively searches the submenu for its default item.
		///  GMDI_USEDISABLED (0x1)
		///  The function retrieves information about the default item even if it is disabled. By default, GetMenuDefaultItem fails if the default item of a menu is disabled or missing. Alternatively, setting the uByPos and uFlags parameters to (UINT) -1 and 0, respectively, will retrieve the identifier for a disabled default item at the top level. 
		/// </param>
		[DllImport("user32.dll", CharSet=CharSet.Auto, ExactSpelling=true)]
			public static extern int GetMenuDefaultItem(IntPtr hMenu,uint bByPos,uint uFlags);

		 /// <summary>
		/// The GetMenuState function retrieves flags which have been applied to a menu item. 
		/// </summary>
		/// <param name="hMenu"> [in] Handle to the menu to be examined. </param>
		/// <param name="position">
		/// Enumerator position of the menu item. 
		/// </param>
		/// <param name="flags">
		/// Controls the interpretation of the uItem parameter. 
		/// ie. flags consist of MF_BYPOSITION (0x400),MF_BYCOMMAND (0)
		/// </param>
		/// <returns>Returns the item state. ie. consist of MF_CHECKED (0x8),MF_DEFAULT (0x1000), MF_DISABLED (0x2)</returns>
		[DllImport("user32.dll", CharSet=CharSet.Auto, ExactSpelling=true)]
			public static extern int GetMenuState(IntPtr hMenu,int position, int flags);

		#region GetModuleHandle
		/// <summary>
		/// Retrieves a module handle for the specified module.
		/// </summary>
		/// <param name="moduleName">[in] Address of a null-terminated string containing the name of the module whose handle is required.</param>
		/// <returns>handle of the module, if the module is already loaded</returns>
		[DllImport("kernel32.dll", CharSet = CharSet.Auto)]
			public static extern IntPtr GetModuleHandle(string moduleName);
		#endregion GetModuleHandle
		/// <summary>
		/// Determines whether the current operating system is Windows Vista or greater.
		/// </summary>
		/// <returns>Returns TRUE if the condition is met.</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
			internal static bool IsVistaOrLater() {
			// The version structure is filled fresh on every call; the result is not cached,
			// unlike the shell checks.
			VersionResources.OsVersionInfo osvi=new VersionResources.OsVersionInfo();
			// GetVersionEx reads this first field as the structure size and fails if it does not
			// match the marshalled size of the structure.
			osvi.Signature = (uint)Marshal.SizeOf(osvi);
			// The return value is ignored, so on failure the comparison below sees the
			// zero-initialized fields and reports false.
			GetVersionEx(ref osvi);
			// Any value of 6 or more in the compared field yields true.
			return osvi.StructVersion>=6u;
		}
		/// <summary>
		/// Determines whether the current operating system is Windows 7 or greater.
		/// </summary>
		/// <returns>Returns TRUE if the condition is met.</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
			internal static bool IsWindows7OrLater() {
			// Same setup as IsVistaOrLater; the size field has to be set before the call.
			VersionResources.OsVersionInfo osvi=new VersionResources.OsVersionInfo();
			osvi.Signature = (uint)Marshal.SizeOf(osvi);
			GetVersionEx(ref osvi);
			// When the first field equals 6, the second decides the answer: a value of 1 or more
			// gives true, and 0 gives false. Any first field above 6 is always true.
			if (osvi.StructVersion == 6)
				return osvi.FileVersionMajor >= 1u;
			else if (osvi.StructVersion > 6)
				return true;
			else
				return false;
		}
		/// <summary>
		/// Gets the major/minor version of the shell DLL, read once and cached.
		/// </summary>
		/// <returns>major/minor, 0 for failure</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
			internal static int GetShellVersion() {
			// The first call asks the DLL and stores the result; a failed query stores 0, which is
			// not -1, so it is never retried.
			if (ShellVersionCache == -1)
				ShellVersionCache = GetShellDllVersion();
			return ShellVersionCache;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
			internal static bool IsShell6OrLater(){
			if (IsShell6Cache == -1)
			{
				// MakeLong(0, 6) is 6 << 16 = 0x60000 (393216), so the packed version is compared
				// with 6 in its high word. The check is true only when that holds and the system
				// is not Vista or later.
				if (GetShellVersion () >= MakeLong(0, 6) && !IsVistaOrLater())
					IsShell6Cache = 1;
				else
					IsShell6Cache = 0;
			}
			// Only a stored value of 1 means true.
			return (IsShell6Cache == 1);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
			internal static bool IsHostProcess()
		{
			if(IsHostProcessCache == -1)
			{			
				// The looked-up name is compared against the lower-cased module path, so it has to
				// be in lower case to ever match.
				string sName=ResourceStrings.StringLookup.WIT2yC6TF0m(4140);			
				// The buffer holds 260 characters, sized in bytes from the system character size,
				// and GetModuleFileName is told 260 characters. Longer paths are truncated.
				IntPtr pszPath=Marshal.AllocCoTaskMem(260*Marshal.SystemDefaultCharSize);				
				// A null module handle asks for the executable of the current process.
				GetModuleFileName(ZeroHandle,pszPath,260);			
				string s=Marshal.PtrToStringAuto(pszPath);			
				// The buffer is freed before the comparison; the managed string copy made just
				// above is all that is used.
				Marshal.FreeCoTaskMem(pszPath);	
				if(s.ToLower().EndsWith(sName))
					IsHostProcessCache=1;
				else
					IsHostProcessCache=0;
			}
			return (IsHostProcessCache == 1);
		}	

		[MethodImpl(MethodImplOptions.NoInlining)]
			internal static bool IsUnicodeSystem()
		{
			// SystemDefaultCharSize is 1 only on ANSI systems, so any other size is treated as
			// Unicode.
			return !(Marshal.SystemDefaultCharSize == 1);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
			static NativeMethods()
		{
			// The GUIDs are assigned in the same order as their fields are declared; each string
			// index is 76 more than the one before.
			ShellGuid01 = new Guid(ResourceStrings.StringLookup.WIT2yC6TF0m(4170));
			ShellGuid02 = new Guid(ResourceStrings.StringLookup.WIT2yC6TF0m(4246));
			ShellGuid03 = new Guid(ResourceStrings.StringLookup.WIT2yC6TF0m(4322));
			ShellGuid04 = new Guid(ResourceStrings.StringLookup.WIT2yC6TF0m(4398));
			ShellGuid05 = new Guid(ResourceStrings.StringLookup.WIT2yC6TF0m(4474));
			ShellGuid06 = new Guid(ResourceStrings.StringLookup.WIT2yC6TF0m(4550));
			ShellGuid07 = new Guid(ResourceStrings.StringLookup.WIT2yC6TF0m(4626));
			// The caches must be seeded with -1 here, before any Is... or GetShellVersion call. A
			// default of 0 would read as an already computed "false" or failed result.
			ShellVersionCache = -1;
			IsShell6Cache = -1;
			IsHostProcessCache = -1;
			ShellGuid08 = new Guid(ResourceStrings.StringLookup.WIT2yC6TF0m(4702));
			ShellGuid09 = new Guid(ResourceStrings.StringLookup.WIT2yC6TF0m(4778));
			ShellGuid10 = new Guid(ResourceStrings.StringLookup.WIT2yC6TF0m(4854));
			ShellGuid11 = new Guid(ResourceStrings.StringLookup.WIT2yC6TF0m(4930));
			ShellGuid12 = new Guid(ResourceStrings.StringLookup.WIT2yC6TF0m(5006));
			ShellGuid13 = new Guid(ResourceStrings.StringLookup.WIT2yC6TF0m(5082));
			ShellGuid14 = new Guid(ResourceStrings.StringLookup.WIT2yC6TF0m(5158));
			ShellGuid15 = new Guid(ResourceStrings.StringLookup.WIT2yC6TF0m(5234));
			ShellGuid16 = new Guid(ResourceStrings.StringLookup.WIT2yC6TF0m(5310));
			ShellGuid17 = new Guid(ResourceStrings.StringLookup.WIT2yC6TF0m(5386));
			ShellGuid18 = new Guid(ResourceStrings.StringLookup.WIT2yC6TF0m(5462));
			ShellGuid19 = new Guid(ResourceStrings.StringLookup.WIT2yC6TF0m(5538));
			ShellGuid20 = new Guid(ResourceStrings.StringLookup.WIT2yC6TF0m(5614));
			ShellGuid21 = new Guid(ResourceStrings.StringLookup.WIT2yC6TF0m(5690));
			ShellGuid22 = new Guid(ResourceStrings.StringLookup.WIT2yC6TF0m(5766));
			ShellGuid23 = new Guid(ResourceStrings.StringLookup.WIT2yC6TF0m(5842));
			ShellGuid24 = new Guid(ResourceStrings.StringLookup.WIT2yC6TF0m(5918));
			ShellGuid25 = new Guid(ResourceStrings.StringLookup.WIT2yC6TF0m(5994));
			ShellGuid26 = new Guid(ResourceStrings.StringLookup.WIT2yC6TF0m(6070));
			ShellGuid27 = new Guid(ResourceStrings.StringLookup.WIT2yC6TF0m(6146));
			ShellGuid28 = new Guid(ResourceStrings.StringLookup.WIT2yC6TF0m(6222));
			ShellGuid29 = new Guid(ResourceStrings.StringLookup.WIT2yC6TF0m(6298));
			// -1 is the Win32 INVALID_HANDLE_VALUE.
			InvalidHandle = (IntPtr)(-1);
			ZeroHandle = (IntPtr)0;
			// These are the standard COM HRESULT codes written as signed 32-bit integers. All of
			// them are negative, so Succeeded reports false for each.
			ErrFail = -2147467259;
			ErrNoInterface = -2147467262;
			ErrNotImplemented = -2147467263;
			ErrAbort = -2147467260;
			ErrBadEnvironment = -2147483638;
			ErrPointer = -2147467261;
			ErrSyntax = -2147221404;
			MinInt32 = int.MinValue;
			// On 64-bit this is the sign-extended pointer value, not 0x80000000.
			MinIntPtr = new IntPtr(int.MinValue);
			// The offsets are picked by the system character size: 0 and 1 for one-byte
			// characters, 4 and 5 otherwise.
			if (Marshal.SystemDefaultCharSize == 1)
			{
				CharOffsetA = 0;
				CharOffsetB = 1;
			}
			else
			{
				CharOffsetA = 4;
				CharOffsetB = 5;
			}
		}
	}
}
