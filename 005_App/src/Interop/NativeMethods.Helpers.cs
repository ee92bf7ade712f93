using System;
using System.IO;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel.Design;
using Microsoft.Win32;
using Microsoft.Win32.SafeHandles;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using BoundsRectData;
using NamedFileData;
using Shell.Handles;

namespace Interop {
	internal partial class NativeMethods {
			#region OFFSET

		/// <summary>
		/// Advances pointer n bytes.
		/// </summary>
		/// <param name="pointer">[in] A pointer.</param>
		/// <param name="size">[in] The number of bytes to advance pointer.</param>
		/// <returns>Pointer offset n bytes.</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
			internal static unsafe IntPtr AddOffset(IntPtr pointer , int size) {
			// This is plain byte arithmetic with no bounds check. A negative size moves the
			// pointer back, for example 0x1000 with -4 gives 0xFFC.
			return (IntPtr)((byte*)pointer + size);
		}
#endregion OFFSET
		/// <summary>
		/// Creates a 32-bit value by concatenating two 16-bit values.
		/// </summary>
		/// <param name="bLow">[in] Low-order word.</param>
		/// <param name="bHigh">[in] High-order word.</param>
		/// <returns>The combined value.</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
			internal static int MakeLong(ushort bLow, ushort bHigh) {
			// The high word is shifted without a mask. For example, MakeLong(1, 2) is 0x00020001,
			// and MakeLong(0, 0x8000) becomes negative as an int.
			return (bHigh << 16) | bLow;
		}

		#region BOOLEAN
		/// <summary>
		/// Determines whether an HRESULT indicates success.
		/// </summary>
		/// <param name="isSucceeded">[in] HRESULT value.</param>
		/// <returns>true when the value is not negative.</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
			internal static bool Succeeded(int isSucceeded) {
			// Zero and all positive codes count as success, including S_FALSE (1). Only negative
			// codes fail.
			return isSucceeded >= 0;
		}
		#endregion BOOLEAN

		#region WORD
		/// <summary>
		/// Gets the version of the shell DLL, major version in the low word and minor version in the high word.
		/// </summary>
		/// <returns>The packed version, 0 on failure.</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
			internal static int GetShellDllVersion() {
			// Exceptions from the call are swallowed and the method returns 0. Examples are a
			// missing entry point or a DLL that cannot be loaded.
			try{
				BoundsRect dVersionInfo=new BoundsRect();
				// The first field carries the structure size, which DllGetVersion checks before it
				// fills in the rest.
				dVersionInfo.Left = Marshal.SizeOf(dVersionInfo);
				// The second field goes into the low word and the third into the high word of the
				// result.
				if(Succeeded(DllGetVersion(ref dVersionInfo)))
					return MakeLong((ushort)dVersionInfo.Right,(ushort)dVersionInfo.Top);
			} catch(Exception) {
			}
			return 0;
		}
		/// <summary>
		/// extracts the high-order word from the specified value.
		/// </summary>
		/// <param name="bytes">[in] Value whose high-order word is returned.</param>
		/// <returns>high-order word</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static uint HiWord(uint bytes) {
			// For example, 0x12345678 gives 0x1234.
			return bytes >> 16;
		}
		/// <summary>
		/// extracts the low-order word from the specified value.
		/// </summary>
		/// <param name="bytes">[in] Value whose low-order word is returned.</param>
		/// <returns>low-order word</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static uint LoWord(uint bytes) {
			// For example, 0x12345678 gives 0x5678.
			return bytes & 0xffff;
		}

		/// <summary>
		/// extracts the high-order word from the specified value of DWORD data type.
		/// </summary>
		/// <param name="pointer">[in] DWORD value whose high-order word determines the function return value.</param>
		/// <returns>The high-order WORD of the argument.</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
			internal static int HiWordOfPointer(IntPtr pointer) {
			// The cast to short sign-extends the result. Bits 16 to 31 of 0xFFFF0000 give -1, not
			// 65535; bits above 31 are ignored.
			return (short)(((long)pointer >> 16) & (long)0xFFFF);
		}
		/// <summary>
		/// extracts the low-order word from the specified value of DWORD data type.
		/// </summary>
		/// <param name="pointer">[in] DWORD value whose low-order word determines the function return value</param>
		/// <returns>The low-order WORD of the argument.</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
			internal static int LoWordOfPointer(IntPtr pointer) {
			// The result is sign-extended too. A value whose low word is 0x8000 yields -32768.
			return (short)(((long)pointer) & (long)0xFFFF);
		}
		/// <summary>
		/// retrieves the low word from the specified value of WPARAM data type.
		/// </summary>
		/// <param name="wParam">[in] wParam value whose low-order word determines the low-order word</param>
		/// <returns>The low-order WORD of the wParam.</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int LoWordOfInt(int wParam) {
				// For example, 0x0001FFFF yields -1 because the low word is sign-extended.
				return (short)(int)(0xFFFF & wParam);
			}
			#endregion WORD

		/// <summary>
		/// Fills a block of memory with the specified byte value.
		/// </summary>
		/// <param name="destination">A pointer to the destination memory block to fill.</param>
		/// <param name="count">The number of bytes to fill.</param>
		/// <param name="value">The byte value to write.</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
			internal static unsafe void FillMemory(IntPtr destination, int count, byte value) {
			// The loop writes count bytes without any bounds check. A count of zero or less writes
			// nothing.
			byte* dest=(byte*)destination;
			for ( int i=0; i<count; i++ )
			{
				dest[i]=value;
			}
		}
		/// <summary>
		///  Copies an icon to a new icon of the given size.
		/// </summary>
		/// <param name="iconHandle">Handle of the icon to copy.</param>
		/// <param name="iconWidth">Width of the copy, in pixels.</param>
		/// <param name="iocnHeight">Height of the copy, in pixels.</param>
		/// <returns>Handle of the new icon.</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
			internal static IntPtr CopyImageHandle(IntPtr iconHandle,int iconWidth,int iocnHeight){
			// Image type 1 and flags 0 are passed here; the caller owns the returned handle and
			// must destroy it.
			return CopyImage(iconHandle,1,iconWidth,iocnHeight,0);
		}

		/// <summary>
		/// MakeLong macro
		/// </summary>
		/// <param name="wHigh">The high-order word of the new value.</param>
		/// <param name="wLow">The low-order word of the new value.</param>
		/// <returns>new long value</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
			internal static int MakeDword(int wHigh, int wLow){
			// Only the low word is masked, so extra bits in wHigh above bit 15 are shifted out and
			// bits of wLow above 15 are dropped. For example, MakeDword(1, -1) is 0x0001FFFF.
			return (wHigh << 16) | (wLow & 0xffff);
		}		
		/// <summary>
		/// Retrieves the type name of a file in the file system.
		/// </summary>
		/// <param name="fileName">File name of a file</param>
		/// <returns>The type name of the file.</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
			internal static string GetFileTypeName(string fileName){
			ProcessSnapshotEntry shellInfo=new ProcessSnapshotEntry();			
			// Flag 0x400 asks for the type name, and the file attributes are 0 so the shell looks
			// at the actual file. The return value is ignored, so on failure the method returns
			// whatever the zeroed field holds.
			SHGetFileInfo(fileName,0,ref shellInfo,(uint)Marshal.SizeOf(shellInfo),
				0x400u);
			return shellInfo.ExeFile;
		}

		/// <summary>
		/// Retrieves the system image list index of a file's icon.
		/// </summary>
		/// <param name="fileName">[in] pointer to string buffer that contains the path and file name</param>
		/// <param name="extraFlags">[in] additional flags combined with the icon flags</param>
		/// <returns>The icon index.</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
			internal static int GetIconIndex(string fileName, uint extraFlags){
			ProcessSnapshotEntry shellInfo=new ProcessSnapshotEntry();			
			// The extra flags are OR-ed with 0x4000 and 0x4, which ask for the system image list
			// index of the small icon. The result is read from the ProcessId field of the
			// structure.
			SHGetFileInfo(fileName,0,ref shellInfo,(uint)Marshal.SizeOf(shellInfo),
				extraFlags | 0x4000u | 0x4u
					);
			return shellInfo.ProcessId;
		}

		/// <summary>
		/// Retrieves the system image list index of the icon of an item identifier list.
		/// </summary>
		/// <param name="pidl">[in] Item identifier list.</param>
		/// <param name="attribute">[in] additional flags combined with the icon flags</param>
		/// <returns>The icon index.</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
			internal static int GetIconIndexFromPidl(IntPtr pidl, int attribute){
			ProcessSnapshotEntry shellInfo=new ProcessSnapshotEntry();			
			// Same flags as GetIconIndex plus 0x8, which asks for the open-state icon. The item
			// list is passed as a pointer, so the size and flags are int here.
			SHGetFileInfo(pidl,0,ref shellInfo,Marshal.SizeOf(shellInfo),
				attribute | 0x4000 | 0x4 | 0x8
					);
			return shellInfo.ProcessId;
		}


		/// <summary>
		/// Retrieves the type name for a file name, using normal file attributes without accessing the file.
		/// </summary>
		/// <param name="fileName">File name of a file</param>
		/// <returns>The type name of the file.</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
			internal static string GetTypeName(string fileName){
			ProcessSnapshotEntry shellInfo=new ProcessSnapshotEntry();
			// Attribute 128 combined with flag 0x10 makes the shell use the given attributes
			// instead of touching the file, so the name need not exist on disk.
			SHGetFileInfo(fileName,128,ref shellInfo,(uint)Marshal.SizeOf(shellInfo),
				0x400u | 0x10u
				);
			return shellInfo.ExeFile;
		}

		/// <summary>
		/// Retrieves the system image list index of the icon for a file name, using normal file attributes without accessing the file.
		/// </summary>
		/// <param name="fileName">File name of a file</param>
		/// <param name="extraFlags">additional flags combined with the icon flags</param>
		/// <returns>The icon index.</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
			internal static int GetIconIndexForFile(string fileName, uint extraFlags){
			ProcessSnapshotEntry shellInfo=new ProcessSnapshotEntry();
			// Same attribute-only lookup as GetTypeName, combined with the small-icon index flags
			// and the caller's extra flags.
			SHGetFileInfo(fileName,128,ref shellInfo,(uint)Marshal.SizeOf(shellInfo),
				extraFlags | 0x4000u | 0x10u | 0x4u
				);
			return shellInfo.ProcessId;
		}

		/// <summary>retrieves the text of the specified window's title bar. If the specified window is a control, the text of the control is copied.</summary>
		/// <param name="wnd">Handle to the window or control.</param>
		/// <returns>The window text, empty if the window has no text.</returns>		
		[MethodImpl(MethodImplOptions.NoInlining)]
			internal static unsafe string GetWindowTextValue(IntPtr wnd) {			
			// The buffer is 2000 bytes, which holds 1000 two-byte characters. The count of 1000
			// passed below includes the terminator, so the text is cut at 999 characters.
			byte* textA = stackalloc byte[2000];
			GetWindowText(wnd,(IntPtr)textA,1000);
			// The buffer starts uninitialized. If GetWindowText fails without writing a
			// terminator, the text read back is undefined.
			return Marshal.PtrToStringAuto((IntPtr)textA);
		}

		/// <summary>retrieves a value at the specified offset in the window's extra memory.</summary>
		/// <param name="h">Handle to the window and, indirectly, the class to which the window belongs.</param>
		/// <param name="nIndex">Zero-based offset to the value to be retrieved.</param>
		/// <returns>The requested value.</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
			internal static IntPtr GetWindowLongValue(IntPtr h,int nIndex){
			// On 32-bit the int returned by GetWindowLong is widened to a pointer; on 64-bit the
			// full pointer import is used.
			return IntPtr.Size==4 ? (IntPtr)GetWindowLong(h,nIndex) : GetWindowLongPtr(h,nIndex);
			}

		/// <summary>
		/// Defines a new window message that is guaranteed to be unique throughout the system.
		/// </summary>
		/// <returns>
		/// If successful, RegisterWindowMessage returns a message 
		/// identifier in the range 0xC000 through 0xFFFF. Otherwise, 
		/// it returns zero.
		/// </returns>
		[DllImport("user32.dll")]
		internal static extern uint RegisterWindowMessage(string cmdValue);
		/// <summary>
		///  The SetFocus function sets the keyboard focus to the specified window. The window must be attached to 
		///  the calling thread's message queue.
		/// </summary>
		/// <param name="hWnd">[in] Handle to the window that will receive the keyboard input. </param>
		/// <returns>Handle of the window that previously had the focus.</returns>
		[DllImport("user32.dll")]
		internal static extern IntPtr SetFocus(IntPtr hWnd);
		/// <summary>retrieves the control identifier of the specified child window.</summary>
		/// <param name="alias">Window to be tested.</param>
		/// <returns>If the function succeeds, the return value is the identifier of the specified control. If the function fails, the return value is zero. To get extended error information, call GetLastError. </returns>
		[DllImport("user32.dll")]
			internal static extern int GetDlgCtrlID(IntPtr alias);

		/// <summary>determines the visibility state of the specified window.</summary>
		/// <param name="h">Handle to the window to test.</param>
		/// <returns>If the specified window, its parent window, its parent's parent window, and so forth, have the WS_VISIBLE style, the return value is nonzero. Otherwise, the return value is zero. Because the return value specifies whether the window has the WS_VISIBLE style, it may be nonzero even if the window is totally obscured by other windows. </returns>
		[DllImport("user32.dll")]
			internal static extern int IsWindowVisible(IntPtr h);
		/// <summary>
		/// The InsertMenuItem function inserts a new menu item at the specified position in a menu.
		/// </summary>
		/// <param name="hmenu"> [in] Handle to the menu that receives the new menu item.</param>
		/// <param name="item"> [in] Zero-based position at which to insert the new menu item.</param>
		/// <param name="fByPosition"> [in] Specifies how the uItem parameter is interpreted.If this parameter is FALSE, uItem specifies the identifier of the menu item.</param>
		/// <param name="info">[in] information about the new menu item</param>
		/// <returns>If the function succeeds, the return value is nonzero.</returns>
		[DllImport("User32")]
			internal static extern int InsertMenuItem(IntPtr hmenu, uint item, int fByPosition, ref FileSystemStructs.MenuItemInfo info);
		/// <summary>
		/// Inserts a new menu item into a menu, moving other items down the menu.
		/// </summary>
		/// <param name="hMenu">Handle to the menu to be changed.</param>
		/// <param name="position">Positioning of the new menu item. This parameter specifies the identifier of the menu item before which to insert the new item, 
		/// depending on the value of fByPosition. If fByPosition is FALSE and uPosition is 0, the new menu item is placed at the top of the menu. 
		/// If fByPosition is FALSE and uPosition is (UINT) – 1, the new menu item is placed at the bottom of the menu.</param>
		/// <param name="flags">
		/// Flags specifying information about the change to the menu item. 
		/// The MF_BYCOMMAND and MF_BYPOSITION flags must be used to set the value of the fByPosition parameter. 
		/// You must specify one and only one of these values. 
		/// If you do not specify MF_BYCOMMAND or MF_BYPOSITION, MF_BYCOMMAND is the default.
		/// </param>
		/// <param name="ID">Identifier of the new menu item</param>
		/// <param name="pMenuText">Contents of the new menu item. When uFlags specifies MFT_STRING (the default),</param>
		/// <returns>If the function succeeds, the return value is nonzero.</returns>
		[DllImport("User32", CharSet=CharSet.Auto)]
			internal static extern long InsertMenu(IntPtr hMenu, int position, MenuFlags.ItemFlags flags, int ID, string pMenuText);
		/// <summary>
		/// Creates a popup menu. The menu is initially empty. You can insert or append menu items by using the InsertMenuItem function. 
		/// </summary>
		/// <returns>If the function succeeds, the return value is the handle to the newly created menu.</returns>
		[DllImport("User32")]
			internal static extern IntPtr CreatePopupMenu();
		/// <summary>
		/// The size field of the menu item structure must be set before the call, just as for
		/// GetMenuItemInfo.
		/// </summary>
		[DllImport("User32")]
		internal static extern int SetMenuItemInfo(IntPtr menuItemHandle,uint item,int byPosition,ref FileSystemStructs.MenuItemInfo info);
		/// <summary>
		/// [user32.dll] The SetMenuItemBitmaps function associates the specified bitmap with a menu item. 
		/// Whether the menu item is selected or clear, the system displays the appropriate bitmap next to the menu item.
		/// </summary>
		/// <param name="menu"> [in] Handle to the menu.</param>
		/// <param name="position">[in] Menu-item identifier or offset.</param>
		/// <param name="flags">[in]MF_BYCOMMAND Menu item is specified with its menu-item identifier.MF_BYPOSITION Default value. Menu item is specified by its offset position in the menu.</param>
		/// <param name="hBitmapUnchecked">[in] Handle to the bitmap to be displayed when the menu item is not selected.
		/// If this value is NULL, the menu item will not have a selection indicator (check mark) next to it when it is not selected.In this instance, the value of the MF_CHECKED flag will be ignored.</param>
		/// <param name="hBitmapChecked"> [in] Handle to the bitmap to be displayed when the menu item is selected.If this value is NULL, the menu item will not have a selection indicator (check mark) next to it when it is not selected.In this instance, the value of the MF_CHECKED flag will be ignored.</param>
		/// <returns>If the function succeeds, the return value is nonzero(TRUE).If the function fails, the return value is zero(FALSE).To get extended error information, call GetLastError.</returns>
		[DllImport("user32.dll",ExactSpelling=true)]
			internal static extern int SetMenuItemBitmaps(IntPtr menu,uint position,uint flags,IntPtr hBitmapUnchecked,
			IntPtr hBitmapChecked) ;
		/// <summary>retrieves information about a menu item.</summary>
		/// <param name="menuItemHandle">[in] Handle to the menu containing the menu item.</param>
		/// <param name="item">[in] Zero-based position or menu item identifier of the menu item, depending on the value of fByPosition.</param>
		/// <param name="byPosition">[in] Menu interpreted by using the MF_BYCOMMAND flag.</param>
		/// <param name="info">[in, out] Menu item information. The cbSize member must be set to sizeof(MENUITEMINFO).</param>
		[DllImport("User32")]
			internal static extern int GetMenuItemInfo(IntPtr menuItemHandle,uint item,int byPosition,ref FileSystemStructs.MenuItemInfo info);

		/// <summary>
		/// Determines the menu-item identifier for the specified menu item.
		/// </summary>
		/// <param name="menuItemHandle">[in] Address of the menu to retrieve information about. </param>
		/// <param name="position">[in] Zero-based position of the menu item. </param>
		/// <returns>Returns the identifier of the menu item.</returns>
		[DllImport("user32.dll", ExactSpelling=true)]
			internal static extern int GetMenuItemID(IntPtr menuItemHandle,int position);
		/// <summary>
		/// The GetDC function retrieves a handle to a device context (DC) for the client area of a specified window or for the entire screen. You can use the returned handle in subsequent GDI functions to draw in the DC. 
		/// </summary>
		/// <param name="hWnd">[in] Handle to the window whose DC is to be retrieved. If this value is NULL, GetDC retrieves the DC for the entire screen.</param>
		/// <returns>DC for the client area of the specified window. The DC is the screen device context.</returns>
		[DllImport("user32.dll", ExactSpelling=true, CharSet=CharSet.Auto)]
			internal static extern IntPtr GetDC(IntPtr hWnd);
		/// <summary>
		/// function releases a device context (DC), freeing it for use by other applications.
		/// </summary>
		/// <param name="hWnd">[in] Handle to the window whose DC is to be released.</param>
		/// <param name="hdc">[in] Handle to the DC to be released.</param>
		/// <returns>If the DC is released, the return value is 1</returns>
		[DllImport("user32.dll", ExactSpelling=true, CharSet=CharSet.Auto)]
			internal static extern int ReleaseDC(IntPtr hWnd,IntPtr hdc);


		/// <summary>
		/// changes an attribute of the specified window.
		/// </summary>
		/// <param name="hWnd">Handle to the window whose attributes are to be changed</param>
		/// <param name="item">[in] Zero-based offset to the value to be set</param>
		/// <param name="value">[in] Attribute value</param>
		/// <returns>The previous value at the given offset.</returns>
		[DllImport("user32.dll", CharSet=CharSet.Auto)]
			internal static extern int SetWindowLong(IntPtr hWnd,int item,int value);
		/// <summary>
		/// retrieves information about the specified window.
		/// </summary>
		[DllImport("user32.dll")]
			private static extern int GetWindowLong(IntPtr hwnd,int item);
		/// <summary>
		/// The SetWindowPos function changes the size, position, and Z order of a child, pop-up, or top-level window. 
		/// These windows are ordered according to their appearance on the screen. The topmost window receives the highest rank and is the first window in the Z order. 
		/// </summary>
		/// <param name="menuItemHandle">[in] Handle to the window.</param>
		/// <param name="index">[in] Handle to the window to precede the positioned window in the Z order.</param>
		/// <param name="x">[in] New position of the left side of the window, in client coordinates.</param>
		/// <param name="y">[in] New position of the top of the window, in client coordinates.</param>
		/// <param name="Width">[in] New width of the window, in pixels.</param>
		/// <param name="Height">[in] New height of the window, in pixels.</param>
		/// <param name="flags">[in] Window sizing and positioning flags. This parameter can be a combination of the following values.</param>
		/// <returns>If the function succeeds, the return value is nonzero</returns>
		[DllImport("user32.dll")]
			internal static extern bool SetWindowPos(IntPtr menuItemHandle,int index,int x,int y,int Width,int Height, uint flags);
		/// <summary>
		/// The SetParent function changes the parent window of the specified child window. 
		/// </summary>
		/// <param name="hWndChild">Handle to the child window.</param> 
		/// <param name="hWndNewParent">Handle to the new parent window. If this parameter is NULL, the desktop window becomes the new parent window. If this parameter is HWND_MESSAGE, the child window becomes a message-only window.
		/// </param>
		/// <returns>If the function succeeds, the return value is the handle to the previous parent window. If the function fails, the return value is NULL.</returns>
		[DllImport("user32.dll")]
			internal static extern IntPtr SetParent(IntPtr hWndChild,IntPtr hWndNewParent);
		/// <summary>
		/// The LoadImage function loads an icon, cursor, animated cursor, or bitmap.
		/// </summary>
		/// <param name="hinst">[in] Handle to an instance of the module that contains the image to be loaded. </param>
		/// <param name="name">[in] Name of the image to load.</param>
		/// <param name="type">IMAGE_CURSOR[in] Loads a cursor.</param>
		/// <param name="bytes">[in] Desired width, in pixels, of the icon or cursor.</param>
		/// <param name="height">[in] Desired height, in pixels, of the icon or cursor. If this parameter is zero and the fuLoad parameter is LR_DEFAULTSIZE, the function uses the SM_CXICON or SM_CYICON system metric value to set the width and height. </param>
		/// <param name="flags">LR_LOADFROMFILE[in] Loads the stand-alone image from the file specified by the name parameter. </param>
		[DllImport("user32.dll")]
		internal static extern IntPtr LoadImage(IntPtr hinst,string name,uint type,int bytes,int height,uint flags);
		/// <summary>
		/// The GetTickCount function retrieves the number of milliseconds that have 
		/// elapsed since the system was started.
		/// </summary>
		/// <returns>Number of milliseconds that have elapsed since the system was started.</returns>
		[DllImport("kernel32.dll")]
			internal static extern uint GetTickCount();

		/// <summary>
		///  retrieves the text of an item of the specified control.
		/// </summary>
		/// <param name="hWnd">[in] Handle to the control.</param>
		/// <returns>The item text.</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
			internal static unsafe string GetListItemText(IntPtr hWnd){						
			Placement hdi = new Placement();
			// The two length-like fields are set to 1000 and 1200 before the message is sent; the
			// text buffer below is 2000 bytes.
			hdi.Length = 1000u;
			hdi.ShowState = 1200u;
			// The text is read back as Unicode whatever the system character size, so the control
			// must write wide characters into this buffer.
			byte* byText=stackalloc byte[2000];																				
			// The return value of the message is ignored; an item with no text gives back whatever
			// the uninitialized buffer holds.
			SendMessage(hWnd, 1118, ref hdi, (IntPtr)byText);			
			return Marshal.PtrToStringUni((IntPtr)byText);			
		}
		/// <summary>
		/// Retrieves the class name of the specified window
		/// </summary>
		/// <param name="h">[in] Handle to the window or control. </param>
		/// <returns>Returns the managed string of the class name or empty on fail.</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
			internal static unsafe string GetClassNameText(IntPtr h) {
				// The buffer is 600 bytes, which holds 300 characters when characters are two
				// bytes wide, matching the count of 300 passed to GetClassName.
				byte* t=stackalloc byte[600];																							
				GetClassName(h,(IntPtr)t,(300));
				return Marshal.PtrToStringAuto((IntPtr)t);		
		}
		/// <summary>
		/// Retrieves the path for the specified IDLIST.
		/// </summary>
		/// <param name="pidl">Address of the item identifier list</param>
		/// <returns>Returns the full path for the specified IDLIST or empty on fail</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
			internal static string GetModuleFilePath(IntPtr pidl){
			// A capacity of 260 is the classic MAX_PATH. If the list has no file-system path, the
			// call fails and the empty builder yields "".
			StringBuilder tString=new StringBuilder(260);				
			SHGetPathFromIDList(pidl,tString);
			return tString.ToString();			
		}
		/// <summary>
		/// Registers COM class.
		/// </summary>
		/// <param name="t">Type of a class</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
			internal static void RegisterClassId(Type t){
			// CreateSubKey on LocalMachine needs administrative write access and throws otherwise.
			// It opens the key if it already exists.
			RegistryKey rk=Registry.LocalMachine.CreateSubKey(ResourceStrings.StringLookup.WIT2yC6TF0m(6374));
			// The value name is the class GUID formatted with the looked-up format string, and the
			// data is the short type name.
			rk.SetValue( t.GUID.ToString(ResourceStrings.StringLookup.WIT2yC6TF0m(1510)),t.Name );
			rk.Close();
			}
		///<summary>
		/// Unregisters COM class.
		///</summary>
		///<param name="t">Type of a class</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
			internal static void UnregisterClassId(Type t){
			RegistryKey rk=Registry.LocalMachine.CreateSubKey(ResourceStrings.StringLookup.WIT2yC6TF0m(6374));
			// Passing false makes a missing value a no-op instead of an exception, so
			// unregistering twice is harmless.
			rk.DeleteValue(t.GUID.ToString(ResourceStrings.StringLookup.WIT2yC6TF0m(1510)),false);
			rk.Close();
		}
		/// <summary>
		/// Writes a 32-bit value into a byte array in little-endian order.
		/// </summary>
		/// <param name="inp">Target buffer.</param>
		/// <param name="intCstFlag">Offset in the buffer.</param>
		/// <param name="val">Value to write.</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
			internal static void WriteInt32(byte[] inp,int intCstFlag,int val)
		{
			// The bytes are written low first. For example, 0x12345678 at offset 0 gives 78 56 34
			// 12. The offset plus 3 must be inside the array.
			inp[intCstFlag] = (byte)val;
			inp[intCstFlag+1] = (byte)(val >> 8);
			inp[intCstFlag+2] = (byte)(val >> 16);
			inp[intCstFlag+3] = (byte)(val >> 24);
		}
		/// <summary>
		/// Writes a 16-bit value into a byte array in little-endian order.
		/// </summary>
		/// <param name="inp">Target buffer.</param>
		/// <param name="intCstFlag">Offset in the buffer.</param>
		/// <param name="val">Value to write.</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void WriteInt16(byte[] inp,int intCstFlag,short val)
		{
			// For example, 0x1234 gives 34 12; the offset plus 1 must be inside the array.
			inp[intCstFlag] = (byte)val;
			inp[intCstFlag+1] = (byte)(val >> 8);				
		}
		/// <summary>
		/// Copies a string as zero-terminated ASCII text into a native buffer, truncating it to fit.
		/// </summary>
		/// <param name="inp">The string to copy.</param>
		/// <param name="csString">The native buffer.</param>
		/// <param name="csNum">A size, in bytes, of the buffer.</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
			internal static void WriteAnsiString(string inp,IntPtr csString,uint csNum){
			// Characters outside ASCII are encoded as '?'.
			Byte[] tBytes=Encoding.ASCII.GetBytes(inp);
			int cBytes=tBytes.Length;
			// One byte is reserved for the terminator. For example, "abcdef" with csNum 4 copies
			// "abc" and then a 0. The method requires a csNum of at least 1.
			if (cBytes+1>csNum)
				cBytes=(int)csNum-1;				
			Marshal.Copy(tBytes,0,csString,cBytes);
			Marshal.WriteByte(csString,cBytes,0);				
		}
		/// <summary>
		/// Copies a string as zero-terminated Unicode text into a native buffer, truncating it to fit.
		/// </summary>
		/// <param name="inp">The string to copy.</param>
		/// <param name="csString">The native buffer.</param>
		/// <param name="csNum">A size, in bytes, of the buffer.</param>
		/// <returns>Returns the number of bytes used to store the string in the buffer.</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
			internal static int WriteUnicodeString(string inp, IntPtr csString, uint csNum){					
			// The text is encoded as UTF-16LE, two bytes per char; a surrogate pair takes four
			// bytes and may be cut in half by truncation.
			Byte[] tBytes = Encoding.Unicode.GetBytes(inp);
			int cBytes = tBytes.Length;
			// Two bytes are reserved for the wide terminator. For example, "abc" (6 bytes) with
			// csNum 6 copies "ab" and returns 6. The method requires a csNum of at least 2, and an
			// odd csNum leaves an odd byte count.
			if (cBytes+2>csNum)
				cBytes = (int)csNum - 2;				
			Marshal.Copy(tBytes, 0, csString,cBytes);
			Marshal.WriteByte(csString, cBytes, 0);
			Marshal.WriteByte(csString,cBytes+1,0);							
			// The result counts the terminator, so an empty string returns 2.
			return cBytes+2;
		}
		/// <summary>
		/// Copies a string as zero-terminated Unicode text into a native buffer, truncating it to fit.
		/// </summary>
		/// <param name="inp">The string to copy.</param>
		/// <param name="csString">The native buffer.</param>
		/// <param name="csNum">A size, in bytes, of the buffer.</param>
		/// <returns>Returns the number of bytes used to store the string in the buffer.</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
			internal static int WriteUnicodeStringSized(string inp, IntPtr csString, uint csNum){					
			// This method is identical in behaviour to WriteUnicodeString, with the same
			// truncation and return value.
			Byte[] tBytes = Encoding.Unicode.GetBytes(inp);
			int cBytes = tBytes.Length;
			if (cBytes+2>csNum)
				cBytes = (int)csNum - 2;				
			Marshal.Copy(tBytes, 0, csString,cBytes);
			Marshal.WriteByte(csString, cBytes, 0);
			Marshal.WriteByte(csString,cBytes+1,0);							
			return cBytes+2;
		}
		/// <summary>
		/// Gets the desktop shell folder.
		/// </summary>
		/// <returns>The desktop folder object.</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
			internal static IItemFolder GetDesktopFolder(){
			IntPtr desktopPtr;
			// The HRESULT is not checked; if the call fails, desktopPtr is zero and
			// GetObjectForIUnknown throws.
			SHGetDesktopFolder(out desktopPtr);
			IItemFolder desktop = Marshal.GetObjectForIUnknown(desktopPtr) as IItemFolder;
			// The runtime callable wrapper holds its own reference, so this Release only balances
			// the reference SHGetDesktopFolder returned.
			Marshal.Release(desktopPtr);
			return desktop;
		}
		/// <summary>
		/// Sign-extends the low-order word of a value into a pointer.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
			internal static IntPtr ToIntPtrFromShort(int value){
			// Only the low 16 bits are kept and sign-extended. For example, 0x1FFFF becomes -1 and
			// 0x7FFF stays 32767.
			return (IntPtr)(int)(short)value;
		}
		/// <summary>
		/// Gets the address of an exported function, loading the module if it is not loaded yet.
		/// </summary>
		/// <param name="moduleName">Name of the module.</param>
		/// <param name="procName">Name of the function.</param>
		/// <returns>The function address, or zero when the module or function cannot be found.</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
			internal static IntPtr GetProcAddressFromModule(string moduleName, string procName){
			IntPtr module = GetModuleHandle(moduleName);
			// LoadLibrary runs only when the module is not already loaded; a module loaded here is
			// not freed by this method.
			if (module == IntPtr.Zero)
				module = LoadLibrary(moduleName);
			if (module == IntPtr.Zero)
				return IntPtr.Zero;
			// procName is marshalled as ANSI, matching the narrow GetProcAddress import.
			return GetProcAddress(module, procName);
		}
	}
}
