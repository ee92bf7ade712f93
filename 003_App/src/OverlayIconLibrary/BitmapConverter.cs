using System.Drawing;
using IconStorage;

namespace OverlayIconLibrary
{
    public static class BitmapConverter
    {
        /// <summary>
        /// The image of the icon closest to size.
        /// </summary>
        public static Bitmap ToBitmap(IconItem item, int size) => item.ToIcon(size).ToBitmap();

        /// <summary>
        /// The image of the icon closest to size, drawn at exactly size by size.
        /// </summary>
        public static Bitmap ToResizedBitmap(IconItem item, int size) => new Bitmap(ToBitmap(item, size), size, size);
    }
}
