using System;
using System.Runtime.InteropServices;
using OuVc6jckLg9B5G5w5io;

namespace Interop {
	internal partial class NativeMethods {
		[DllImport("user32.dll")]
			internal static extern int GetWindowRect(IntPtr hWnd, ref AttachOption lpRect);
	}
}
