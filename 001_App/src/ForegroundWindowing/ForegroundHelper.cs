using System.Runtime.InteropServices;

namespace ForegroundWindowing
{
    public static class ForegroundHelper
    {
        [DllImport("user32.dll")]
        private static extern bool SetForegroundWindow(IntPtr hWnd);

        /// <summary>
        /// Brings the window to the foreground.
        /// </summary>
        public static void BringToForeground(IntPtr hWnd)
        {
            SetForegroundWindow(hWnd);
        }
    }
}
