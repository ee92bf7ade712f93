/*
 * Packs .NET values into an OLE Automation VARIANT layout: a 16-bit type tag, three reserved
 * shorts, then a payload area written in place. The same source also holds a shell context-menu
 * launcher. When a node has children, the launcher builds one shared two-entry menu, points it at
 * those children's paths, and pops it up at the cursor. Each entry's click handler receives the
 * menu's current paths.
 */
namespace ComVariantInterop
{
	using System;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;


	/// <summary>
	/// The four shorts fill the first 8 bytes, so PayloadLow starts at offset 8, as in the VARIANT
	/// layout. PayloadHigh is never written by any setter here.
	/// </summary>
	public struct ComVariant
	{
		[MarshalAs(UnmanagedType.I2)]
		public OleAutomation.VarEnum VarType;

		[MarshalAs(UnmanagedType.I2)]
		internal short Reserved1;

		[MarshalAs(UnmanagedType.I2)]
		internal short Reserved2;

		[MarshalAs(UnmanagedType.I2)]
		internal short Reserved3;

		internal IntPtr PayloadLow;
		internal IntPtr PayloadHigh;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetString(string value)
		{
			VarType = OleAutomation.VarEnum.VT_BSTR;
			// The BSTR pointer returned by SysAllocString is stored in the payload, so this struct
			// now refers to native memory.
			PayloadLow = Interop.NativeMethods.SysAllocString(value);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private unsafe void WriteInt64Payload(ulong value)
		{
			// Pinning is needed to take PayloadLow's address. The 8-byte write fills PayloadLow on
			// 64-bit and spills into PayloadHigh on 32-bit.
			fixed (void* target = &PayloadLow)
			{
				*(long*)target = (long)value;
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private unsafe void WriteDoublePayload(double value)
		{
			fixed (void* target = &PayloadLow)
			{
				*(double*)target = value;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private unsafe void WriteSinglePayload(float value)
		{
			// Writes only the first 4 bytes; the remaining payload bytes keep whatever they held
			// before.
			fixed (void* target = &PayloadLow)
			{
				*(float*)target = value;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetUInt64(ulong value)
		{
			VarType = OleAutomation.VarEnum.VT_UI8;
			WriteInt64Payload(value);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetInt64(long value)
		{
			VarType = OleAutomation.VarEnum.VT_I8;
			WriteInt64Payload((ulong)value);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetDate(DateTime value)
		{
			SetDateWithTimeZone(value, false);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetDateWithTimeZone(DateTime value, bool toLocalTime)
		{
			VarType = OleAutomation.VarEnum.VT_DATE;
			// ToFileTime yields UTC FILETIME ticks and throws for dates before 1601. The value
			// then goes through FILETIME, optionally local FILETIME, SYSTEMTIME, and finally
			// variant time.
			long time = value.ToFileTime();
			Win32Time.FileTime fileTime = Win32Time.FileTime.FromInt64(time);
			Win32SystemTime.SystemTime systemTime;

			if (toLocalTime)
			{
				Win32Time.FileTime localFileTime;
				localFileTime = default(Win32Time.FileTime);
				// Shifts the UTC file time by the machine's current local offset before the
				// SYSTEMTIME conversion.
				Interop.NativeMethods.FileTimeToLocalFileTime(ref fileTime, out localFileTime);
				fileTime = localFileTime;
			}

			Interop.NativeMethods.FileTimeToSystemTime(ref fileTime, out systemTime);
			Interop.NativeMethods.SystemTimeToVariantTime(ref systemTime, out time);

			// Whatever value SystemTimeToVariantTime wrote into time becomes the 8-byte payload.
			WriteInt64Payload((ulong)time);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetBool(bool value)
		{
			VarType = OleAutomation.VarEnum.VT_BOOL;
			// VT_BOOL uses -1 for true and 0 for false, as OLE Automation defines.
			PayloadLow = (IntPtr)(value ? -1 : 0);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetInt32(int value)
		{
			VarType = OleAutomation.VarEnum.VT_I4;
			PayloadLow = (IntPtr)value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetUInt32(uint value)
		{
			VarType = OleAutomation.VarEnum.VT_UI4;
			// The unchecked cast keeps the 32-bit pattern instead of throwing, so 4294967295
			// becomes int -1 before widening.
			PayloadLow = (IntPtr)unchecked((int)value);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetDouble(double value)
		{
			VarType = OleAutomation.VarEnum.VT_R8;
			WriteDoublePayload(value);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetByte(byte value)
		{
			VarType = OleAutomation.VarEnum.VT_UI1;
			PayloadLow = (IntPtr)value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetSByte(sbyte value)
		{
			VarType = OleAutomation.VarEnum.VT_I1;
			PayloadLow = (IntPtr)value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetInt16(short value)
		{
			VarType = OleAutomation.VarEnum.VT_I2;
			PayloadLow = (IntPtr)value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetUInt16(ushort value)
		{
			VarType = OleAutomation.VarEnum.VT_UI2;
			PayloadLow = (IntPtr)value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetSingle(float value)
		{
			VarType = OleAutomation.VarEnum.VT_R4;
			WriteSinglePayload(value);
		}
	}
}

namespace ShellMenus2
{
	using MenuEntries;

	using ShellInterop;

	using ShellItems;

	using ShellModel;

	using System;
	using System.Collections.Generic;
	using System.Diagnostics;
	using System.Drawing;
	using System.IO;
	using System.Linq;
	using System.Runtime.CompilerServices;
	using System.Windows.Forms;


	internal class ContextMenuLauncher
	{
		private static MenuModel menu;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void VisitNode(Nodes2.NodeEventArgs args)
		{
			// Nodes at depth 32767 or deeper are ignored and show no menu.
			if (args.GetDepth() >= 32767)
				return;

			if (args.Children.Length != 0)
			{
				ShowForChildren(args);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void ShowForChildren(Nodes2.NodeEventArgs args)
		{
			// A lone FolderItemNode child shows no menu. Two or more children always do, even if
			// some are folders.
			if (args.Children.Length == 1 && args.Children[0] is FolderItemNode)
				return;

			// The child paths come from each child's ToString. Select is lazy, so they are read
			// again each time a handler enumerates Path.
			ShowMenu(args.Children.Select(s => s.ToString()));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void ShowMenu(IEnumerable<string> paths)
		{
			// The menu is built once and kept in a static field. Later calls reuse the same
			// entries and only replace Path.
			if (menu == null)
			{
				var openEntry = new MenuEntry { Name = ResourceStrings.StringLookup.GetString(37876) };
				openEntry.SetClickHandler(OpenSelected);
				var copyEntry = new MenuEntry { Name = ResourceStrings.StringLookup.GetString(37896) };
				copyEntry.SetClickHandler(CopyToClipboard);

				// Type is set to 1, overriding MenuModel's default of 4.
				var imenu = new MenuModel
				{
					Type = 1,
					Menus = new List<MenuEntry> { openEntry, copyEntry }
				};

				menu = imenu;
			}

			menu.Path = paths;

			ShellApi.Point2 pt = default(ShellApi.Point2);
			// Screen cursor coordinates are copied into a System.Drawing.Point so the popup opens
			// at the mouse.
			ShellApi.GetCursorPos(ref pt);
			Point point = new Point(pt.X, pt.Y);

			new PopupMenus.MenuPopup(menu).Show(point);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void OpenSelected(IEnumerable<string> paths)
		{
			OpenPaths(paths);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void CopyToClipboard(IEnumerable<string> paths)
		{
			// Joins the paths one per line. Passing true keeps the data on the clipboard after the
			// process exits.
			Clipboard.SetDataObject(string.Join(Environment.NewLine, paths), true);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void OpenPaths(IEnumerable<string> paths)
		{
			foreach (var item in paths)
			{
				try
				{
					// Only paths that exist as a file or a directory are launched; the rest are
					// skipped silently.
					if (File.Exists(item) || Directory.Exists(item))
					{
						// The process name and an argument prefix come from resource strings 37920
						// and 37948, and the path is appended to that prefix.
						Process.Start(ResourceStrings.StringLookup.GetString(37920), ResourceStrings.StringLookup.GetString(37948) + item);
					}
				}
				catch (Exception)
				{
				}
			}
		}
	}

}

namespace ShellModel
{
	using MenuEntries;

	using System.Collections.Generic;

	using System.Runtime.CompilerServices;


	public class MenuModel
	{
		private IEnumerable<string> path;

		public IEnumerable<string> Path
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return path;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				path = value;
			}
		}

		/// <summary>
		/// Starts at 4 until a caller assigns another value.
		/// </summary>
		private int type = 4;

		public int Type
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return type;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				type = value;
			}
		}

		private List<MenuEntry> menus;

		public List<MenuEntry> Menus
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return menus;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				menus = value;
			}
		}
	}

}

namespace MenuEntries
{
	using System;

	using System.Collections.Generic;

	using System.Runtime.CompilerServices;

	public class MenuEntry
	{
		private string name;

		public string Name
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return name;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				name = value;
			}
		}

		/// <summary>
		/// Receives the owning menu's paths when the entry is clicked. It is null until
		/// SetClickHandler is called.
		/// </summary>
		private Action<IEnumerable<string>> clickHandler;

		[MethodImpl(MethodImplOptions.NoInlining), SpecialName]
		public Action<IEnumerable<string>> GetClickHandler()
		{
			return clickHandler;
		}

		[MethodImpl(MethodImplOptions.NoInlining), SpecialName]
		public void SetClickHandler(Action<IEnumerable<string>> handler)
		{
			clickHandler = handler;
		}
	}

}
