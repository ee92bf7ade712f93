using System;
using System.Text;

namespace WorkerWindowInterop
{
    public static class WorkerWindow
    {
        /// <summary>
        /// The WorkerW that follows the top-level window holding SHELLDLL_DefView (the icons).
        /// </summary>
        public static IntPtr Find()
        {
            IntPtr workerW = IntPtr.Zero;
            NativeMethods.EnumWindows((hWnd, lParam) =>
            {
                if (NativeMethods.FindWindowEx(hWnd, IntPtr.Zero, "SHELLDLL_DefView", null) != IntPtr.Zero)
                {
                    workerW = NativeMethods.FindWindowEx(IntPtr.Zero, hWnd, "WorkerW", null);
                }
                return true;
            }, IntPtr.Zero);
            return workerW;
        }

        public static bool TryAttach(IntPtr handle)
        {
            IntPtr workerW = Find();
            if (workerW == IntPtr.Zero)
            {
                return false;
            }
            return NativeMethods.SetParent(handle, workerW) != IntPtr.Zero;
        }

        public static void SetPopupStyle(IntPtr handle)
        {
            NativeMethods.SetWindowLong(handle, NativeMethods.GWL_STYLE, NativeMethods.WS_POPUP | NativeMethods.WS_VISIBLE);
        }

        /// <summary>
        /// Sets the current desktop picture again so the worker window no longer shows the last video frame.
        /// </summary>
        public static void Placeholder()
        {
            StringBuilder path = new StringBuilder(260);
            if (NativeMethods.SystemParametersInfo(NativeMethods.SPI_GETDESKWALLPAPER, (uint)path.Capacity, path, 0))
            {
                NativeMethods.SystemParametersInfo(NativeMethods.SPI_SETDESKWALLPAPER, 0, path, NativeMethods.SPIF_UPDATEINIFILE);
            }
        }
    }
}
