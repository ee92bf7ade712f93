/*
 * Wraps Win32 shell, clipboard, OLE storage and drag-drop calls in static helpers. The static
 * constructor parses interface GUIDs and fills two name lists from StringLookup strings before any
 * member runs. Most methods turn a path or an AutomationHost into a shell item ID list, pass it to
 * a folder or browser COM object obtained through NativeHelpers, then free the list with
 * FreeCoTaskMem and release the COM object. Several methods return native pointers or handles that
 * they do not free themselves.
 */
using ResourceStrings;
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using App.NativeInterop;
using ComBindingInterop;
using DragDrop;
using DragDropWrapper;
using Geometry2;
using Interop.Attributes;
using Interop.DataTransfer;
using Interop.Formats;
using NativeMemoryHelpers;
using RectStructs;
using ShellIntegration;
using zr3ZjXTUhMG6UaR0MoJ;
using IBrowserWindow = ComShell.IBrowserWindow;
using StringLookup = ResourceStrings.StringLookup;
using Win32 = Interop.NativeMethods;

namespace NativeInterop
{
	public partial class NativeMethods
	{
		/// <summary>
		/// Filled once by the static constructor from a lookup string split by
		/// NativeHelpers.SplitNames; the list stays public and mutable afterwards.
		/// </summary>
		public static ArrayList ProtectedNames;
		public static ArrayList HiddenNames;
		/// <summary>
		/// Each GUID is parsed from a lookup string; if any string is not a valid GUID, new Guid
		/// throws, the type initializer fails, and every member of this class then throws
		/// TypeInitializationException.
		/// </summary>
		public static readonly Guid ShellInterfaceId01;
		public static readonly Guid ShellInterfaceId02;
		public static readonly Guid ShellInterfaceId03;
		public static readonly Guid ShellInterfaceId04;
		public static readonly Guid ShellInterfaceId05;
		public static readonly Guid ShellInterfaceId06;
		public static readonly Guid ShellInterfaceId07;
		public static readonly Guid ShellInterfaceId08;
		public static readonly Guid ShellInterfaceId09;
		public static readonly Guid ShellInterfaceId10;
		public static readonly Guid ShellInterfaceId11;
		public static readonly Guid ShellInterfaceId12;
		public static readonly Guid ShellInterfaceId13;
		public static readonly Guid ShellInterfaceId14;
		public static readonly Guid ShellInterfaceId15;
		public static readonly Guid ShellInterfaceId16;
		public static readonly Guid ShellInterfaceId17;
		public static readonly Guid ShellInterfaceId18;
		public static readonly Guid ShellInterfaceId19;
		/// <summary>
		/// Runs once before first use of the class: all nineteen GUIDs are parsed first, then both
		/// name lists are created and filled.
		/// </summary>
		static NativeMethods()
		{
			ShellInterfaceId01 = new Guid(StringLookup.GetString(4702));
			ShellInterfaceId02 = new Guid(StringLookup.GetString(4778));
			ShellInterfaceId03 = new Guid(StringLookup.GetString(4854));
			ShellInterfaceId04 = new Guid(StringLookup.GetString(4930));
			ShellInterfaceId05 = new Guid(StringLookup.GetString(5006));
			ShellInterfaceId06 = new Guid(StringLookup.GetString(5082));
			ShellInterfaceId07 = new Guid(StringLookup.GetString(5158));
			ShellInterfaceId08 = new Guid(StringLookup.GetString(5234));
			ShellInterfaceId09 = new Guid(StringLookup.GetString(5310));
			ShellInterfaceId10 = new Guid(StringLookup.GetString(5386));
			ShellInterfaceId11 = new Guid(StringLookup.GetString(5462));
			ShellInterfaceId12 = new Guid(StringLookup.GetString(5538));
			ShellInterfaceId13 = new Guid(StringLookup.GetString(5614));
			ShellInterfaceId14 = new Guid(StringLookup.GetString(5690));
			ShellInterfaceId15 = new Guid(StringLookup.GetString(5842));
			ShellInterfaceId16 = new Guid(StringLookup.GetString(4246));
			ShellInterfaceId17 = new Guid(StringLookup.GetString(4322));
			ShellInterfaceId18 = new Guid(StringLookup.GetString(4398));
			ShellInterfaceId19 = new Guid(StringLookup.GetString(4474));
			ProtectedNames = new ArrayList();
			HiddenNames = new ArrayList();
			string[] request = NativeHelpers.SplitNames(StringLookup.GetString(37570));
			ProtectedNames.AddRange(request);
			request = NativeHelpers.SplitNames(StringLookup.GetString(37672));
			HiddenNames.AddRange(request);
		}

		public static string NormalizePath(string a)
		{
			return Win32.GetFileTypeName(a);
		}

		public static string ExpandPath(string a)
		{
			return Win32.GetTypeName(a);
		}

		public static int QueryPathFlags(string a, ItemKind c)
		{
			return Win32.GetIconIndex(a, (uint)c);
		}

		public static int QueryItemFlags(nint a, ItemKind c)
		{
			return Win32.GetIconIndexFromPidl(a, (int)c);
		}

		/// <summary>
		/// Converts each item to its name with display mode 32768, in order, and hands the names to
		/// ExecuteWithNames, so the result and cleanup rules are the same.
		/// </summary>
		public static nint ExecuteWithItems(nint a, ShellExtension2[] c, ref Guid i)
		{
			string[] array = new string[c.Length];
			for (int j = 0; j < c.Length; j++)
			{
				array[j] = c[j].GetItemName((DisplayMode)32768);
			}
			return ExecuteWithNames(a, array, ref i);
		}

		/// <summary>
		/// Returns zero for a null or empty list. For each path it builds a full ID list and also
		/// keeps a pointer one entry into it from SkipEntries. The folder comes only from the last
		/// path's list, and that folder receives the whole array of inner pointers. The finally
		/// block frees every full list even on an exception, which also invalidates the inner
		/// pointers, so they are only used inside the try.
		/// </summary>
		public static nint ExecuteWithNames(nint a, string[] c, ref Guid i)
		{
			if (c == null || c.Length == 0)
			{
				return IntPtr.Zero;
			}
			IntPtr intPtr = IntPtr.Zero;
			IntPtr[] array = new IntPtr[c.Length];
			IntPtr[] array2 = new IntPtr[c.Length];
			try
			{
				for (int j = 0; j < c.Length; j++)
				{
					IntPtr intPtr2 = Win32.ILCreateFromPath(c[j]);
					array2[j] = intPtr2;
					array[j] = NativeHelpers.SkipEntries(intPtr2, 1);
					intPtr = intPtr2;
				}
				IntPtr punk = IntPtr.Zero;
				IItemFolder monikerSet = NativeHelpers.TakeLastEntry(ref punk, intPtr);
				if (monikerSet != null)
				{
					uint num3 = 0u;
					IntPtr ptr2 = IntPtr.Zero;
					unsafe
					{
						// Pins the managed array so native code can read all c.Length pointers
						// contiguously; the early return guarantees index 0 exists.
						fixed (nint* ptr = &array[0])
						{
							monikerSet.SetAttributes(a, (uint)c.Length, (IntPtr)ptr, ref i, num3, out ptr2);
						}
					}
					Marshal.ReleaseComObject(monikerSet);
					return ptr2;
				}
			}
			finally
			{
				nint[] array3 = array2;
				foreach (nint ptr in array3)
				{
					Marshal.FreeCoTaskMem(ptr);
				}
			}
			return IntPtr.Zero;
		}

		public static nint QueryInterfaceFromItem(nint a, AutomationHost c, ref Guid i)
		{
			return LookupInterfaceByName(a, c.GetItemName((DisplayMode)32768), ref i);
		}

		/// <summary>
		/// The ID list is freed right after the folder lookup and before CreateViewObject runs.
		/// Returns zero when no folder is obtained; otherwise it returns whatever CreateViewObject
		/// writes, which is not released here.
		/// </summary>
		public static nint LookupInterfaceByName(nint a, string c, ref Guid i)
		{
			IntPtr intPtr = Win32.ILCreateFromPath(c);
			IItemFolder monikerSet = NativeHelpers.QueryCollectionInterface(intPtr);
			Marshal.FreeCoTaskMem(intPtr);
			if (monikerSet != null)
			{
				IntPtr ptr = IntPtr.Zero;
				unsafe
				{
					monikerSet.CreateViewObject(a, ref i, out ptr);
				}
				Marshal.ReleaseComObject(monikerSet);
				return ptr;
			}
			return IntPtr.Zero;
		}

		public static int GetPathFlags(string a, ItemKind c)
		{
			return Win32.GetIconIndexForFile(a, (uint)c);
		}

		/// <summary>
		/// Both loaders pass a zero module handle and the path with load flag 16, so the image is
		/// read from the named file at width c and height i; they differ only in the image type
		/// argument (1 here, 0 below).
		/// </summary>
		public static nint CreateSharedMemory(string a, int c, int i)
		{
			return Win32.LoadImage(IntPtr.Zero, a, 1u, c, i, 16u);
		}

		public static nint OpenSharedMemory(string a, int c, int i)
		{
			return Win32.LoadImage(IntPtr.Zero, a, 0u, c, i, 16u);
		}

		/// <summary>
		/// Returns the Windows directory, not a module path. The 260-character buffer is filled by
		/// GetWindowsDirectory; a zero return or any exception yields string.Empty.
		/// </summary>
		public static string GetCurrentModulePath()
		{
			try
			{
				StringBuilder stringBuilder = new StringBuilder(260);
				if (Win32.GetWindowsDirectory(stringBuilder, 260) == 0)
				{
					return string.Empty;
				}
				return stringBuilder.ToString();
			}
			catch
			{
				return string.Empty;
			}
		}

		/// <summary>
		/// Converts edge coordinates to a size: Left 10, Top 20, Right 110, Bottom 70 gives a 100
		/// by 50 rectangle at (10, 20).
		/// </summary>
		public static Rectangle GetWindowBounds(AutomationHost a)
		{
			AttachOption margins = GetWindowMargins(a);
			return new Rectangle(margins.Left, margins.Top, margins.Right - margins.Left, margins.Bottom - margins.Top);
		}

		/// <summary>
		/// True only when the cursor lies inside the margins and within the rightmost 17 pixels:
		/// with Right 110, X 95 returns true and X 80 returns false.
		/// </summary>
		public static bool IsWindowIconic(AutomationHost a)
		{
			AttachOption margins = GetWindowMargins(a);
			ScreenPoint point = default(ScreenPoint);
			unsafe
			{
				Win32.GetCursorPos(&point);
				if (point.IsInside(margins))
				{
					return point.X >= margins.Right - 17;
				}
			}
			return false;
		}

		/// <summary>
		/// Parameter a must implement IDataExchange. It requests the named format as an HGLOBAL
		/// (medium 1, aspect 1); a nonzero result gives an empty array. The block starts with a
		/// count, then an offset table: offsets[0] locates the shared parent and offsets[1..count]
		/// each item. For a count of 2, two combined parent-plus-item lists are returned.
		/// </summary>
		public static nint[] GetClipboardHandles(object a)
		{
			IDataExchange dataExchange = a as IDataExchange;
			FormatSpec format = default(FormatSpec);
			format.FormatId = (ushort)DataFormats.GetFormat(StringLookup.GetString(37298)).Id;
			format.Medium = 1;
			format.Aspect = 1;
			Interop.Buffers.Cursor pmedium = default(Interop.Buffers.Cursor);
			if (dataExchange.Compare(ref format, ref pmedium) != 0)
			{
				return new IntPtr[0];
			}
			IntPtr ptr = Win32.GlobalLock(new HandleRef(null, pmedium.Handle));
			int num = Marshal.ReadInt32(ptr);
			unsafe
			{
				int* offsets = (int*)(void*)Win32.AddOffset(ptr, 4);
				IntPtr[] array2 = new IntPtr[num];
				IntPtr intPtr = Win32.AddOffset(ptr, offsets[0]);
				for (int i = 0; i < num; i++)
				{
					IntPtr intPtr2 = Win32.AddOffset(ptr, offsets[i + 1]);
					array2[i] = NativeMemory.ConcatCountedStrings(intPtr, intPtr2);
				}
				Win32.GlobalUnlock(new HandleRef(null, pmedium.Handle));
				Win32.ReleaseStgMedium(ref pmedium);
				return array2;
			}
		}

		/// <summary>
		/// The returned ID list is not freed here; RemoveNamedEntryWithFlags frees it with
		/// FreeCoTaskMem after use.
		/// </summary>
		public static nint CreateNativePath(string a)
		{
			IItemFolder monikerSet = NativeHelpers.GetComInstance();
			nint result = NativeHelpers.InvokeWithText(IntPtr.Zero, monikerSet, a);
			Marshal.ReleaseComObject(monikerSet);
			monikerSet = null;
			return result;
		}

		public static void FreeNativeMemory(IntPtr a)
		{
			Marshal.FreeCoTaskMem(a);
		}

		public static bool RemoveNamedEntry(string a, IntPtr c)
		{
			return RemoveNamedEntryWithFlags(a, c, AttributeFlag.None);
		}

		/// <summary>
		/// Returns false without further calls when the path cannot be parsed.
		/// </summary>
		public static bool RemoveNamedEntryWithFlags(string a, IntPtr c, AttributeFlag i)
		{
			IntPtr intPtr = CreateNativePath(a);
			if (intPtr == IntPtr.Zero)
			{
				return false;
			}
			bool result = RemoveEntryCore(intPtr, c, i);
			Marshal.FreeCoTaskMem(intPtr);
			return result;
		}

		public static bool RemoveHandleEntry(nint a, IntPtr c)
		{
			return RemoveEntryCore(a, c, AttributeFlag.None);
		}

		public static bool RemoveWrappedEntry(AutomationHost a, IntPtr c)
		{
			return RemoveEntryFromWrapper(a, c, AttributeFlag.None);
		}

		/// <summary>
		/// Any exception, including one from GetIdList, is swallowed and reported as false.
		/// </summary>
		public static bool RemoveEntryFromWrapper(AutomationHost a, IntPtr c, AttributeFlag i)
		{
			try
			{
				IntPtr intPtr = a.GetIdList();
				bool result = RemoveEntryCore(intPtr, c, i);
				Marshal.FreeCoTaskMem(intPtr);
				return result;
			}
			catch
			{
			}
			return false;
		}

		/// <summary>
		/// Walks from window c up through its parents until its class name matches one lookup name
		/// on Vista or later, or either of two names on earlier systems. If nothing matches, c ends
		/// at the zero handle. Success requires a browser object and a zero return from
		/// SetFocusItem; every failure or exception gives false.
		/// </summary>
		public static bool RemoveEntryCore(nint a, IntPtr c, AttributeFlag i)
		{
			try
			{
				string text;
				if (Win32.IsVistaOrLater())
				{
					while (c != Win32.ZeroHandle)
					{
						text = Win32.GetClassNameText(c);
						if (text == StringLookup.GetString(37774))
						{
							break;
						}
						c = Win32.GetParent(c);
					}
				}
				else
				{
					while (c != Win32.ZeroHandle)
					{
						text = Win32.GetClassNameText(c);
						if (text == StringLookup.GetString(37816) || text == StringLookup.GetString(37846))
						{
							break;
						}
						c = Win32.GetParent(c);
					}
				}
				IBrowserWindow browserWindow = NativeHelpers.TryGetComObject(c);
				if (browserWindow != null && browserWindow.SetFocusItem(a, (uint)i) == 0)
				{
					return true;
				}
			}
			catch
			{
			}
			return false;
		}

		public static nint GetRootHandle(nint a)
		{
			return NativeMemory.CopyCountedString(a);
		}

		/// <summary>
		/// PredefinedKey.None returns zero without a native call; otherwise the key is passed as
		/// the folder id, and result stays zero if the lookup fails.
		/// </summary>
		public static nint GetPredefinedHandle(PredefinedKey a)
		{
			if (a == PredefinedKey.None)
			{
				return IntPtr.Zero;
			}
			IntPtr result = IntPtr.Zero;
			Win32.SHGetSpecialFolderLocation(IntPtr.Zero, (int)a, ref result);
			return result;
		}

		/// <summary>
		/// Two zero lists compare as equal without creating a folder. The comparison result lives
		/// in the low word and is read as signed: a result of 0x0000FFFF gives -1, and 0x00000001
		/// gives 1.
		/// </summary>
		public static int QueryStatusCode(nint a, nint c)
		{
			if (a == IntPtr.Zero && c == IntPtr.Zero)
			{
				return 0;
			}
			IItemFolder monikerSet = NativeHelpers.GetComInstance();
			int num = monikerSet.CompareIds(IntPtr.Zero, a, c);
			Marshal.ReleaseComObject(monikerSet);
			return (short)Win32.LoWordOfInt(num);
		}

		/// <summary>
		/// Writes the path of special folder 0 into buffer a. If the location lookup fails, two
		/// zero bytes are written so the buffer reads as an empty string.
		/// </summary>
		internal static void FreeQueriedPointer(nint a)
		{
			IntPtr result = IntPtr.Zero;
			if (Win32.SHGetSpecialFolderLocation(IntPtr.Zero, 0, ref result) == 0)
			{
				if (Win32.SHGetPathFromIDList(result, a) != 0)
				{
					Marshal.FreeCoTaskMem(result);
				}
			}
			else
			{
				Win32.FillMemory(a, 2, 0);
			}
		}

		/// <summary>
		/// The 600-byte stack buffer holds 300 UTF-16 characters, more than the 520 bytes a
		/// 260-character path needs. A zero ID list reads special folder 0; otherwise null is
		/// returned when conversion fails.
		/// </summary>
		public static string ReadNativeString(nint a)
		{
			string result = null;
			unsafe
			{
				byte* ptr = stackalloc byte[600];
				if (a == IntPtr.Zero)
				{
					IntPtr intPtr2 = new IntPtr(ptr);
					FreeQueriedPointer(intPtr2);
					result = Marshal.PtrToStringAuto(intPtr2);
				}
				else if (Win32.SHGetPathFromIDList(a, (IntPtr)(void*)ptr) != 0)
				{
					result = Marshal.PtrToStringAuto((IntPtr)(void*)ptr);
				}
				return result;
			}
		}

		/// <summary>
		/// Stays null if either the location lookup or the path conversion fails; the ID list is
		/// freed only on success.
		/// </summary>
		public static string ReadNativeStringFromHandle(PredefinedKey a)
		{
			string result = null;
			IntPtr result2 = IntPtr.Zero;
			unsafe
			{
				byte* ptr = stackalloc byte[600];
				if (Win32.SHGetSpecialFolderLocation(IntPtr.Zero, (int)a, ref result2) == 0 && Win32.SHGetPathFromIDList(result2, (IntPtr)(void*)ptr) != 0)
				{
					result = Marshal.PtrToStringAuto((IntPtr)(void*)ptr);
					Marshal.FreeCoTaskMem(result2);
				}
				return result;
			}
		}

		/// <summary>
		/// Returns zero when no browser object is found for the window, or when QueryStatusItem
		/// leaves the pointer unset.
		/// </summary>
		public static nint GetItemByIndex(nint a, ItemIndexKind c)
		{
			IntPtr ppv = IntPtr.Zero;
			IBrowserWindow browserWindow = NativeHelpers.TryGetComObject(a);
			if (browserWindow != null)
			{
				browserWindow.QueryStatusItem((uint)c, ref ppv);
			}
			return ppv;
		}

		/// <summary>
		/// Sends message 1031 with zero parameters and returns its result; an exception yields
		/// zero.
		/// </summary>
		public static nint GetWindowDeviceContext(nint a)
		{
			IntPtr wParam = IntPtr.Zero;
			try
			{
				return Win32.SendMessage(a, 1031, wParam, IntPtr.Zero);
			}
			catch
			{
				return IntPtr.Zero;
			}
		}

		public static void FreeGlobalHandle(HandleRef a)
		{
			Win32.GlobalFree(a);
		}

		/// <summary>
		/// CreateStreamOnHGlobal is told to delete on release, so the stream takes over the global
		/// handle and the caller must not free it again.
		/// </summary>
		public static Stream OpenHandleStream(HandleRef a)
		{
			IntPtr zero = IntPtr.Zero;
			Win32.CreateStreamOnHGlobal(a.Handle, true, ref zero);
			return new ComHandle(zero);
		}

		/// <summary>
		/// Creates an empty movable global block, wraps it in lock bytes, and creates a storage on
		/// top of it. The source storage's Move copies into that storage, and Lock(0) is then
		/// called on the target. Only afterwards is the global handle read back and wrapped in a
		/// stream that owns it. Releasing the lock bytes last keeps the block alive until the
		/// stream has been created.
		/// </summary>
		public static Stream CopyStorageToStream(nint a)
		{
			IntPtr rpbi = Win32.GlobalAlloc(2, 0);
			IntPtr lockBytes;
			Win32.CreateILockBytesOnHGlobal(rpbi, 0, out lockBytes);
			IntPtr pHandle;
			Win32.StgCreateDocfileOnILockBytes(lockBytes, 4114u, 0u, out pHandle);
			IStreamingBinder sourceBinder = Marshal.GetObjectForIUnknown(a) as IStreamingBinder;
			IStreamingBinder targetBinder = Marshal.GetObjectForIUnknown(pHandle) as IStreamingBinder;
			sourceBinder.Move(0u, Win32.ZeroHandle, Win32.ZeroHandle, pHandle);
			targetBinder.Lock(0u);
			Win32.GetHGlobalFromILockBytes(lockBytes, out rpbi);
			IntPtr zero = IntPtr.Zero;
			Win32.CreateStreamOnHGlobal(rpbi, true, ref zero);
			Marshal.ReleaseComObject(sourceBinder);
			Marshal.ReleaseComObject(targetBinder);
			Marshal.Release(pHandle);
			Marshal.Release(lockBytes);
			return new ComHandle(zero);
		}

		public static bool SetPropertyValue(nint a, PropertyKind c, nint i)
		{
			return NativeHelpers.ApplyEntryAt(i, a, (int)c);
		}

		public static bool SetGlobalProperty(nint a, PropertyKind c)
		{
			return NativeHelpers.ApplyEntryAt(IntPtr.Zero, a, (int)c);
		}

		/// <summary>
		/// Both item variants build an ID list from the host and free it after ApplyEntryAt; the
		/// global forms pass a zero window.
		/// </summary>
		public static bool SetPropertyFromItem(AutomationHost a, PropertyKind c, nint i)
		{
			IntPtr intPtr = a.GetIdList();
			bool result = NativeHelpers.ApplyEntryAt(i, intPtr, (int)c);
			Marshal.FreeCoTaskMem(intPtr);
			return result;
		}

		public static bool SetGlobalPropertyFromItem(AutomationHost a, PropertyKind c)
		{
			IntPtr intPtr = a.GetIdList();
			bool result = NativeHelpers.ApplyEntryAt(IntPtr.Zero, intPtr, (int)c);
			Marshal.FreeCoTaskMem(intPtr);
			return result;
		}

		public static DataFormatInfo ConvertFromName(string a)
		{
			return (DataFormatInfo)Win32.ParseFormatName(a);
		}

		public static nint CombineNativeStrings(nint a, nint c)
		{
			return NativeMemory.ConcatCountedStrings(a, c);
		}

		/// <summary>
		/// Runs the blocking drag loop with a new DropTargetHandler. On an exception it returns
		/// whatever effect was written before the failure, or None if nothing was.
		/// </summary>
		public static DragDropEffects ExecuteDragDrop(ComDataObject a, DragDropEffects c)
		{
			int ppdwEffect = 0;
			try
			{
				DropTargetHandler dropSource = new DropTargetHandler();
				Win32.DoDragDrop(a, dropSource, (int)c, ref ppdwEffect);
				return (DragDropEffects)ppdwEffect;
			}
			catch
			{
				return (DragDropEffects)ppdwEffect;
			}
		}
	}
}
