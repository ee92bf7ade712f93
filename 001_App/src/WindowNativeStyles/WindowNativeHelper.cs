/*
 * Adds Win32 extended window styles to a WPF window: a modal dialog frame, right alignment or
 * right-to-left reading. Each public method ORs one bit into the window's extended style and then
 * forces a frame refresh. They need the native handle to exist, for example from
 * OnSourceInitialized onward.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;

namespace WindowNativeStyles
{
    internal static class WindowNativeHelper
    {
        private const int GWL_EXSTYLE = -20;
        private const int WS_EX_DLGMODALFRAME = 0x0001;
        private const int WS_EX_RIGHT = 0x1000;
        private const int WS_EX_RTLREADING = 0x2000;
        private const uint SWP_NOSIZE = 0x0001;
        private const uint SWP_NOMOVE = 0x0002;
        private const uint SWP_NOZORDER = 0x0004;
        private const uint SWP_FRAMECHANGED = 0x0020;

        [DllImport("user32.dll", EntryPoint = "GetWindowLong")]
        private static extern int GetWindowLong(IntPtr hWnd, int index);

        [DllImport("user32.dll", EntryPoint = "SetWindowLong")]
        private static extern int SetWindowLong(IntPtr hWnd, int index, int newLong);

        [DllImport("user32.dll", EntryPoint = "SetWindowPos")]
        private static extern bool SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int x, int y, int width, int height, uint flags);

        public static void ApplyDialogFrameStyle(Window window)
        {
            AddExtendedStyle(window, WS_EX_DLGMODALFRAME);
        }

        public static void ApplyRightAlignStyle(Window window)
        {
            AddExtendedStyle(window, WS_EX_RIGHT);
        }

        public static void ApplyRtlReadingStyle(Window window)
        {
            AddExtendedStyle(window, WS_EX_RTLREADING);
        }

        /// <summary>
        /// Bits are only added and never cleared, so calling it again is harmless; for example,
        /// existing bits 0x0100 combined with 0x0001 give 0x0101.
        /// </summary>
        private static void AddExtendedStyle(Window window, int style)
        {
            IntPtr handle = new WindowInteropHelper(window).Handle;
            int extendedStyle = GetWindowLong(handle, GWL_EXSTYLE);
            SetWindowLong(handle, GWL_EXSTYLE, extendedStyle | style);
            // SWP_FRAMECHANGED makes Windows apply the new frame style, and the NOSIZE, NOMOVE and
            // NOZORDER flags make it ignore the zero position, size and insert-after arguments.
            SetWindowPos(handle, IntPtr.Zero, 0, 0, 0, 0, SWP_NOSIZE | SWP_NOMOVE | SWP_NOZORDER | SWP_FRAMECHANGED);
        }
    }
}
