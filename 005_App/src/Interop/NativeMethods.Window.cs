/*
 * Declares shared static state for the native interop class, plus a few window API imports. Every
 * field here is assigned in the static constructor, which runs before first use. The three caches
 * start at -1 and are filled on the first call by the shell version, shell 6 and host process
 * checks, so later calls skip the native queries.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel.Design;
using Microsoft.Win32.SafeHandles;
using System.Runtime.InteropServices;
using Geometry2;
using RectStructs;

namespace Interop {
	internal partial class NativeMethods {
		#region HRESULTS
		/// <summary>
		/// Each error code is set to a negative value, so Succeeded returns false for every one of
		/// them.
		/// </summary>
		internal static int ErrFail;
		internal static int ErrBadEnvironment;
		internal static int ErrNotImplemented;
		internal static int ErrNoInterface;
		internal static int ErrAbort;
		internal static int ErrPointer;
		internal static int ErrSyntax;
		#endregion HRESULTS

		#region GUIDS
		internal static readonly Guid ShellGuid01;
		internal static readonly Guid ShellGuid02;
		internal static readonly Guid ShellGuid03;
		internal static readonly Guid ShellGuid04;
		internal static readonly Guid ShellGuid05;
		internal static Guid ShellGuid06;
		internal static readonly Guid ShellGuid07;
		#endregion GUIDS

		/// <summary>
		/// Holds -1 until GetShellVersion stores the packed shell DLL version; 0 means that lookup
		/// failed.
		/// </summary>
		internal static int ShellVersionCache;
		/// <summary>
		/// Becomes 1 only when the shell version is at least MakeLong(0, 6) and IsVistaOrLater is
		/// false, otherwise 0.
		/// </summary>
		internal static int IsShell6Cache;
		/// <summary>
		/// Becomes 1 when the lowercased module file name ends with the looked-up string, otherwise
		/// 0.
		/// </summary>
		internal static int IsHostProcessCache;

		#region GUIDS
		internal static readonly Guid ShellGuid08;
		internal static readonly Guid ShellGuid09;
		internal static readonly Guid ShellGuid10;
		internal static Guid ShellGuid11;
		internal static readonly Guid ShellGuid12;
		internal static readonly Guid ShellGuid13;
		internal static readonly Guid ShellGuid14;
		internal static readonly Guid ShellGuid15;
		internal static readonly Guid ShellGuid16;
		internal static readonly Guid ShellGuid17;
		internal static readonly Guid ShellGuid18;
		internal static readonly Guid ShellGuid19;
		internal static readonly Guid ShellGuid20;
		internal static readonly Guid ShellGuid21;
		internal static readonly Guid ShellGuid22;
		internal static readonly Guid ShellGuid23;
		internal static readonly Guid ShellGuid24;
		internal static readonly Guid ShellGuid25;
		internal static readonly Guid ShellGuid26;
		internal static readonly Guid ShellGuid27;
		internal static readonly Guid ShellGuid28;
		internal static readonly Guid ShellGuid29;
		#endregion GUIDS

		internal static int MinInt32;
		internal static IntPtr InvalidHandle;
		internal static IntPtr MinIntPtr;
		internal static IntPtr ZeroHandle;
		/// <summary>
		/// Set to 0 and 1 when the default character size is one byte, otherwise to 4 and 5.
		/// </summary>
		internal static int CharOffsetA;
		internal static int CharOffsetB;

		#region APIS
		[DllImport("user32.dll", CharSet=CharSet.Auto)]
			internal static extern IntPtr GetFocus();
		[DllImport("user32.dll")]
			internal static extern int IsChild(IntPtr hwndParent, IntPtr hwnd); 
		[DllImport("user32.dll", CharSet=CharSet.Auto)]
			internal static extern int GetClientRect(IntPtr hWnd,ref AttachOption lpRect );
		[DllImport("user32.dll", CharSet=CharSet.Unicode)]
			internal static extern int ScreenToClient(IntPtr hWnd,ref ScreenPoint pt);

		#endregion APIS
	}
}
