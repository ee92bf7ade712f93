using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DisplayDeviceModels;

namespace DisplayChangeTracking
{
    /// <summary>
    /// Tells listeners about display changes (the main window calls Notify on WM_DISPLAYCHANGE).
    /// </summary>
    public static class DisplayChangeNotifier
    {
        private static int screenCount = Screen.AllScreens.Length;

        private static event EventHandler<ScreenCountEventArgs> ScreenCountChanged;

        private static event EventHandler<ScreenCountEventArgs> DisplayChanged;

        public static void AddScreenCountChanged(EventHandler<ScreenCountEventArgs> handler)
        {
            ScreenCountChanged += handler;
        }

        public static void SubscribeScreenCountChanged(EventHandler<ScreenCountEventArgs> handler) => AddScreenCountChanged(handler);

        public static void AddDisplayChanged(EventHandler<ScreenCountEventArgs> handler)
        {
            DisplayChanged += handler;
        }

        public static List<ScreenDevice> GetScreens()
        {
            return Screen.AllScreens.Select(x => new ScreenDevice(x.DeviceName, x.Bounds)).ToList();
        }

        public static void Notify()
        {
            int count = Screen.AllScreens.Length;
            ScreenCountEventArgs e = new ScreenCountEventArgs(count);
            if (count != screenCount)
            {
                screenCount = count;
                ScreenCountChanged?.Invoke(null, e);
            }
            DisplayChanged?.Invoke(null, e);
        }
    }
}
