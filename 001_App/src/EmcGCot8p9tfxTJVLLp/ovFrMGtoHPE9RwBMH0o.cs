using System.Drawing;

namespace EmcGCot8p9tfxTJVLLp
{
    /// <summary>
    /// One display: its device name and bounds.
    /// </summary>
    public class ovFrMGtoHPE9RwBMH0o
    {
        private readonly string name;

        private readonly Rectangle bounds;

        public ovFrMGtoHPE9RwBMH0o(string name, Rectangle bounds)
        {
            this.name = name;
            this.bounds = bounds;
        }

        public string tgHNo9ggwRH()
        {
            return name;
        }

        public Rectangle DObNo5GDoQ5()
        {
            return bounds;
        }
    }
}
