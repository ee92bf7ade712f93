using System.Drawing;

namespace CyneBex.Common
{
    public static class ThumbnailRenderer
    {
        /// <summary>
        /// The picture of a template entry: the shared icon of its submenu.
        /// </summary>
        public static Bitmap Render(ItemNode item, Bitmap icon)
        {
            return icon == null ? null : new Bitmap(icon);
        }
    }
}
