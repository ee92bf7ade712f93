using System.Drawing;

namespace DisplayDeviceModels
{
    /// <summary>
    /// One display: its device name and bounds.
    /// </summary>
    public class ScreenDevice
    {
        private readonly string name;

        private readonly Rectangle bounds;

        public ScreenDevice(string name, Rectangle bounds)
        {
            this.name = name;
            this.bounds = bounds;
        }

        public string GetDeviceName()
        {
            return name;
        }

        public Rectangle GetBounds()
        {
            return bounds;
        }
    }
}
