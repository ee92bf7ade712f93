using System;
using ComNativeInterop;
using RectStructs;
using zr3ZjXTUhMG6UaR0MoJ;
using Win32 = Interop.NativeMethods;

namespace NativeInterop
{
	public partial class NativeMethods
	{
		/// <summary>
		/// The screen rectangle of the view window that shows the folder; empty when no view is open.
		/// </summary>
		private static AttachOption GetWindowMargins(AutomationHost a)
		{
			AttachOption margins = default(AttachOption);
			IShellCallback view = a.GetShellCallback();
			if (view != null)
			{
				IntPtr window;
				view.GetHandle(out window);
				Win32.GetWindowRect(window, ref margins);
			}
			return margins;
		}
	}
}
