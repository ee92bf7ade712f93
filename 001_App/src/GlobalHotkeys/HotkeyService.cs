using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace GlobalHotkeys
{
    /// <summary>
    /// System-wide hotkeys registered for one window; WM_HOTKEY on that window runs the bound action.
    /// </summary>
    public class HotkeyService
    {
        private const int WM_HOTKEY = 0x0312;

        [DllImport("user32.dll", SetLastError = true)]
        private static extern bool RegisterHotKey(IntPtr hWnd, int id, int fsModifiers, int vk);

        [DllImport("user32.dll", SetLastError = true)]
        private static extern bool UnregisterHotKey(IntPtr hWnd, int id);

        private readonly Dictionary<int, Action> actions = new Dictionary<int, Action>();

        private IntPtr window;

        private int nextId = 1;

        public void Initialize(IntPtr hwnd)
        {
            window = hwnd;
        }

        /// <summary>
        /// False when another program holds the key combination.
        /// </summary>
        public bool RegisterHotKey(int fsModifiers, Keys key, Action action)
        {
            int id = nextId++;
            if (!RegisterHotKey(window, id, fsModifiers, (int)key))
            {
                return false;
            }
            actions[id] = action;
            return true;
        }

        public void ClearHotKey()
        {
            foreach (int id in actions.Keys)
            {
                UnregisterHotKey(window, id);
            }
            actions.Clear();
        }

        /// <summary>
        /// The window hook (HwndSource.AddHook) that runs the action of a pressed hotkey.
        /// </summary>
        public IntPtr OnWindowProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            if (msg == WM_HOTKEY && actions.TryGetValue(wParam.ToInt32(), out Action action))
            {
                action();
                handled = true;
            }
            return IntPtr.Zero;
        }
    }

    public class HotkeyManager : HotkeyService
    {
    }
}
