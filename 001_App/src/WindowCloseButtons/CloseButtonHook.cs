/*
 * Edits a WPF window's system menu through a Win32 message hook. The constructor attaches the hook
 * once the window has a native source. The setters store flags, and WndProc applies them each time
 * a WM_SHOWWINDOW message arrives. Flags must be set before the window is shown to take effect on
 * first display.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;

namespace WindowCloseButtons
{
    internal class CloseButtonHook
    {
        private const int WM_SHOWWINDOW = 0x0018;
        private const uint SC_SIZE = 0xF000;
        private const uint SC_MINIMIZE = 0xF020;
        private const uint SC_MAXIMIZE = 0xF030;
        private const uint SC_CLOSE = 0xF060;
        private const uint SC_RESTORE = 0xF120;
        private const uint MF_BYCOMMAND = 0x0;
        private const uint MF_GRAYED = 0x1;

        private HwndSource hwndSource;
        private bool closeDisabled;
        private bool hideSizeButtons;

        [DllImport("user32.dll", EntryPoint = "GetSystemMenu")]
        private static extern IntPtr GetSystemMenu(IntPtr hWnd, bool revert);

        [DllImport("user32.dll", EntryPoint = "EnableMenuItem")]
        private static extern bool EnableMenuItem(IntPtr hMenu, uint idEnableItem, uint enable);

        [DllImport("user32.dll", EntryPoint = "RemoveMenu")]
        private static extern bool RemoveMenu(IntPtr hMenu, uint position, uint flags);

        public CloseButtonHook(Window window)
        {
            AttachHook(window);
        }

        public bool GetCloseDisabled()
        {
            return closeDisabled;
        }

        public void SetCloseDisabled(bool value)
        {
            closeDisabled = value;
        }

        public bool GetHideSizeButtons()
        {
            return hideSizeButtons;
        }

        public void SetHideSizeButtons(bool value)
        {
            hideSizeButtons = value;
        }

        /// <summary>
        /// The hook is attached at most once per instance; if the window has no HwndSource yet,
        /// nothing is hooked and the flags never take effect.
        /// </summary>
        private void AttachHook(Window window)
        {
            if (hwndSource == null)
            {
                hwndSource = PresentationSource.FromVisual(window) as HwndSource;
                if (hwndSource != null)
                    hwndSource.AddHook(WndProc);
            }
        }

        /// <summary>
        /// Returning zero without setting handled lets WPF keep processing every message, including
        /// WM_SHOWWINDOW.
        /// </summary>
        private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            if (msg == WM_SHOWWINDOW)
            {
                // Passing false returns the window's own modifiable copy of the system menu.
                IntPtr menu = GetSystemMenu(hwnd, false);
                if (menu != IntPtr.Zero)
                {
                    // Greying SC_CLOSE also disables the caption's close button.
                    if (GetCloseDisabled())
                        EnableMenuItem(menu, SC_CLOSE, MF_GRAYED);
                    if (GetHideSizeButtons())
                    {
                        // The removals run again on every show; removing an item that is already
                        // gone fails, and the result is ignored.
                        RemoveMenu(menu, SC_RESTORE, MF_BYCOMMAND);
                        RemoveMenu(menu, SC_SIZE, MF_BYCOMMAND);
                        RemoveMenu(menu, SC_MINIMIZE, MF_BYCOMMAND);
                        RemoveMenu(menu, SC_MAXIMIZE, MF_BYCOMMAND);
                    }
                }
            }
            return IntPtr.Zero;
        }
    }
}
