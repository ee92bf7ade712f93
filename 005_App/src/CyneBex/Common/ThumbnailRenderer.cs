using System;
using System.Drawing;
using CyneBex.Icons;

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

        /// <summary>
        /// The icon group of a file, loaded when it is first read.
        /// </summary>
        public static Lazy<CacheWriter> GetIconInfo(string path)
        {
            return new Lazy<CacheWriter>(() => ThumbnailService.GetIcon(path, 0));
        }
    }
}
