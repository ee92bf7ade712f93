using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace ExplorerChangeNotify
{
    public class explorer
    {
        /// <summary>
        /// Each name is passed as a path to SendPathMessage, one change notification per entry, in
        /// the order given.
        /// </summary>
        public static void ForwardPaths(IEnumerable<string> explorerNames)
        {
            foreach (string name in explorerNames)
            {
                SendPathMessage(name);
            }
        }
        public static void InvokeShellVerb()
        {
            dynamic shell = Activator.CreateInstance(Type.GetTypeFromProgID("Shell.Application"));
            int hwnd = 0;

            // Asks the shell window collection for the desktop window (class 8) and closes it only
            // when one is returned.
            dynamic desktop = shell.Windows.Item(Type.Missing, Type.Missing, 8, ref hwnd, 1);
            if (desktop != null)
                desktop.Quit();
        }
        public static void EnumerateItems()
        {
            dynamic shell = Activator.CreateInstance(Type.GetTypeFromProgID("Shell.Application"));

            dynamic windows = shell.Windows;
            int hwnd = 0;
            dynamic desktop = windows.Item(Type.Missing, Type.Missing, 8, ref hwnd, 1);
            if (desktop != null)
                desktop.Quit();

            // Every remaining window in the collection is told to quit, so any open Explorer
            // windows close after the desktop window.
            foreach (dynamic window in (System.Collections.IEnumerable)windows)
            {
                window.Quit();
            }
        }

        /// <summary>
        /// 通知系统指定路径的项已更新
        /// </summary>
        /// <param name="path">路径</param>
        public static void SendPathMessage(string path)
        {
            // The recursive flag asks the shell to refresh items below the path as well as the
            // path itself.
            WinApiRefs.SHChangeNotify(ShellChangeEvent.UpdateItem, ShellChangeFlags.PathW | ShellChangeFlags.NotifyRecursive, path, null);
        }

        public static void BroadcastUpdate()
        {
            // An association change with no item lists makes the shell refresh icons and file
            // associations across the whole system.
            WinApiRefs.SHChangeNotify(NotifyEvent.AssocChanged, NotifyType.IdList, IntPtr.Zero, IntPtr.Zero);
        }

        public static void RefreshFromPidl()
        {
            IntPtr Ptr = IntPtr.Zero;
            WinApiRefs.SHGetSpecialFolderLocation(IntPtr.Zero, SpecialFolderId.Drives, ref Ptr);
            WinApiRefs.SHChangeNotify(NotifyEvent.DriveAdd, NotifyType.IdList, Ptr, IntPtr.Zero);
            // The item list from SHGetSpecialFolderLocation is shell-allocated memory, so it is
            // released with the COM task allocator after the notification.
            Marshal.FreeCoTaskMem(Ptr);
        }

        public static void SendStringMessage(string path)
        {
            // The path is copied to unmanaged Unicode memory because this overload takes a
            // pointer, and it is freed once the call returns.
            IntPtr pv = Marshal.StringToHGlobalUni(path);
            WinApiRefs.SHChangeNotify(NotifyEvent.UpdateDir, NotifyType.PathW | NotifyType.FlushNoWait, pv, IntPtr.Zero);

            Marshal.FreeHGlobal(pv);
        }
        /// <summary>
        /// Returns null when the last Win32 error is zero, otherwise the system message, or throws
        /// the exception when throws is true.
        /// </summary>
        public static string GetWin32ErrorMessage(bool throws = false)
        {
            int lastWin32Error = Marshal.GetLastWin32Error();
            if (lastWin32Error != 0)
            {
                Win32Exception inner = new Win32Exception(lastWin32Error);

                if (throws)
                {
                    throw inner;
                }
                else
                {
                    return inner.Message;
                }
            }
            return null;
        }
    }
}
