using System;
using System.Runtime.InteropServices;
using Shell.Margins;

namespace Interop {
	internal partial class NativeMethods {
		[DllImport("user32.dll")]
			internal static extern int GetWindowRect(IntPtr hWnd, ref Margins2 lpRect);
	}
}
