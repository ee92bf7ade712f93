/*
 * Event data for a window. The handle and the cancelled flag are fixed by the constructor, while
 * the label can be replaced through DisplayName.
 */
using System;

namespace WindowEvents
{
    public class WindowEventArgs : EventArgs
    {
		internal bool IsCancelled;

		internal IntPtr WindowHandle;

		internal string Label;

		internal WindowEventArgs(IntPtr handle, string label, bool cancelled)
		{
			WindowHandle = handle;
			Label = label;
			IsCancelled = cancelled;
		}

		public bool GetIsCancelled()
		{
			return IsCancelled;
		}

		public IntPtr GetWindowHandle()
		{
			return WindowHandle;
		}

		public string DisplayName
		{
			get
			{
				return Label;
			}
			set
			{
				Label = value;
			}
		}
	}
}
