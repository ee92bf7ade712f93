using System.Drawing;

namespace CyneBex.Icons
{
    /// <summary>
    /// One image of an icon group.
    /// </summary>
    public class IconResource
    {
        private readonly Icon icon;

        public IconResource(Icon icon)
        {
            this.icon = icon;
        }

        public Icon ToIcon() => icon;
    }
}
