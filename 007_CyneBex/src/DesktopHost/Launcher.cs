using System;

namespace DesktopHost
{
    public static class Launcher
    {
        /// <summary>
        /// Asks Progman (message 0x052C) to create the WorkerW window that lies between the desktop
        /// picture and the desktop icons.
        /// </summary>
        public static void Start()
        {
            IntPtr progman = WorkerWindowInterop.NativeMethods.FindWindow("Progman", null);
            WorkerWindowInterop.NativeMethods.SendMessageTimeout(progman, 0x052C, IntPtr.Zero, IntPtr.Zero, WorkerWindowInterop.NativeMethods.SMTO_NORMAL, 1000, out IntPtr result);
        }
    }
}
