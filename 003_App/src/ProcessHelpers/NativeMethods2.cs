using System;
using System.Runtime.InteropServices;

namespace ProcessHelpers
{
	internal static class NativeMethods2
	{
		[DllImport("user32.dll")]
		public static extern IntPtr GetForegroundWindow();

		[DllImport("user32.dll")]
		public static extern uint GetWindowThreadProcessId(IntPtr hWnd, out int processId);
	}
}
