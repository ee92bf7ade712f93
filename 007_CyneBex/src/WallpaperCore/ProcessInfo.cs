using System.Drawing;
using System.Windows.Forms;

namespace WallpaperCore
{
    /// <summary>
    /// One display: its device name and bounds in virtual-screen coordinates.
    /// </summary>
    public class ProcessInfo
    {
        private readonly Screen screen;

        public ProcessInfo(Screen screen)
        {
            this.screen = screen;
        }

        public bool IsVisible()
        {
            return screen.Primary;
        }

        public string GetName()
        {
            return screen.DeviceName;
        }

        public Rectangle volumeBound()
        {
            return screen.Bounds;
        }
    }
}
