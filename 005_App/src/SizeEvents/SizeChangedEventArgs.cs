/*
 * Event data for a size change. Width and height are fixed at construction, while the previous and
 * current handles start as IntPtr.Zero and can be set afterwards through their setters.
 */
using System;

namespace SizeEvents
{
    public class SizeChangedEventArgs : EventArgs
    {
		private IntPtr previousHandle;

		private IntPtr currentHandle;

		private int width;

		private int height;

		public int GetWidth()
		{
			return width;
		}

		public int GetHeight()
		{
			return height;
		}

		public IntPtr GetPreviousHandle()
		{
			return previousHandle;
		}

		public void SetPreviousHandle(IntPtr value)
		{
			previousHandle = value;
		}

		public IntPtr GetCurrentHandle()
		{
			return currentHandle;
		}

		public void SetCurrentHandle(IntPtr value)
		{
			currentHandle = value;
		}

		/// <summary>
		/// Handles are not taken here, so they stay IntPtr.Zero until set.
		/// </summary>
		internal SizeChangedEventArgs(int newWidth, int newHeight)
		{
			width = newWidth;
			height = newHeight;
		}
	}
}
