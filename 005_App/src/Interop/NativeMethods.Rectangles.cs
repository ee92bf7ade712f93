using System;
using System.Runtime.InteropServices;
using RectStructs;

namespace Interop {
	internal partial class NativeMethods {
		[DllImport("user32.dll")]
			internal static extern int GetWindowRect(IntPtr hWnd, ref AttachOption lpRect);
	}
}
