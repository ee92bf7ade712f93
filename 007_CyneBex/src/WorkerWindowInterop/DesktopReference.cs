using WallpaperCore;

namespace WorkerWindowInterop
{
    public static class DesktopReference
    {
        /// <summary>
        /// Puts the player window under the worker window and moves it onto its screen.
        /// </summary>
        public static void Insert()
        {
            WorkerWindow.TryAttach(WallpaperPlayer.GetWindowHandle());
            WallpaperPlayer.PositionWindow();
        }
    }
}
