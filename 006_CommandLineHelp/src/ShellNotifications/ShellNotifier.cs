using System;
using System.Runtime.InteropServices;

namespace ShellNotifications
{
    /// <summary>
    /// Tells Explorer that an item, a folder or the file associations changed, so it redraws
    /// their icons.
    /// </summary>
    public class ShellNotifier
    {
        private const int SHCNE_UPDATEDIR = 0x1000;
        private const int SHCNE_UPDATEITEM = 0x2000;
        private const int SHCNE_ASSOCCHANGED = 0x8000000;
        private const uint SHCNF_PATHW = 0x5;
        private const uint SHCNF_FLUSHNOWAIT = 0x3000;

        [DllImport("shell32.dll", CharSet = CharSet.Unicode)]
        private static extern void SHChangeNotify(int wEventId, uint uFlags, string dwItem1, IntPtr dwItem2);

        public static void RefreshDirectory(string path)
        {
            SHChangeNotify(SHCNE_UPDATEDIR, SHCNF_PATHW | SHCNF_FLUSHNOWAIT, path, IntPtr.Zero);
        }

        public static void RefreshItem(string path)
        {
            SHChangeNotify(SHCNE_UPDATEITEM, SHCNF_PATHW | SHCNF_FLUSHNOWAIT, path, IntPtr.Zero);
        }

        public static void RefreshAll()
        {
            SHChangeNotify(SHCNE_ASSOCCHANGED, 0, null, IntPtr.Zero);
        }
    }
}
