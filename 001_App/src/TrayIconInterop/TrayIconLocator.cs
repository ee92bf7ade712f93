using System;
using System.Drawing;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace TrayIconInterop
{
    /// <summary>
    /// Screen bounds of a tray icon (Shell_NotifyIconGetRect).
    /// </summary>
    internal static class TrayIconLocator
    {
        [StructLayout(LayoutKind.Sequential)]
        private struct NOTIFYICONIDENTIFIER
        {
            public int cbSize;
            public IntPtr hWnd;
            public int uID;
            public Guid guidItem;
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct RECT
        {
            public int left, top, right, bottom;
        }

        [DllImport("shell32.dll")]
        private static extern int Shell_NotifyIconGetRect(ref NOTIFYICONIDENTIFIER identifier, out RECT iconLocation);

        /// <summary>
        /// Empty when there is no icon or the shell does not find it.
        /// </summary>
        public static Rectangle GetIconBounds(NotifyIcon notifyIcon)
        {
            if (notifyIcon == null)
                return Rectangle.Empty;
            // The shell knows the icon by its window and id, which NotifyIcon keeps private.
            var flags = BindingFlags.NonPublic | BindingFlags.Instance;
            var window = (NativeWindow)typeof(NotifyIcon).GetField("window", flags).GetValue(notifyIcon);
            var identifier = new NOTIFYICONIDENTIFIER
            {
                cbSize = Marshal.SizeOf(typeof(NOTIFYICONIDENTIFIER)),
                hWnd = window.Handle,
                uID = (int)typeof(NotifyIcon).GetField("id", flags).GetValue(notifyIcon)
            };
            return Shell_NotifyIconGetRect(ref identifier, out RECT r) == 0 ? Rectangle.FromLTRB(r.left, r.top, r.right, r.bottom) : Rectangle.Empty;
        }
    }
}
