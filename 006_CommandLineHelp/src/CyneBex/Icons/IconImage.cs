using System.Drawing;
using CyneBex.Common;
using Microsoft.Win32;

namespace CyneBex.Icons
{
    /// <summary>
    /// One icon picture; it is written as a single-image .ico file.
    /// </summary>
    public class IconImage
    {
        protected Bitmap bitmap;

        public IconImage(Bitmap bitmap)
        {
            this.bitmap = bitmap;
        }

        public Bitmap GetBitmap()
        {
            return bitmap;
        }

        /// <summary>
        /// Replaces the picture with an empty, transparent one of the given size.
        /// </summary>
        public void HandleIsIgnore(BasicSize size)
        {
            bitmap = new Bitmap((int)size, (int)size);
        }

        /// <summary>
        /// Takes the picture of the default icon that Windows shows for files of this MIME type.
        /// </summary>
        public void ParseFileImageFormMime(string mimeType)
        {
            string extension = Registry.ClassesRoot.OpenSubKey(@"MIME\Database\Content Type\" + mimeType)?.GetValue("Extension") as string;
            string progId = extension == null ? null : Registry.ClassesRoot.OpenSubKey(extension)?.GetValue(null) as string;
            string defaultIcon = progId == null ? null : Registry.ClassesRoot.OpenSubKey(progId + @"\DefaultIcon")?.GetValue(null) as string;
            IconPathEntry? entry = CollectionHelper.GetIconFilePaths(defaultIcon);
            if (entry.HasValue)
            {
                bitmap = ImageUtils.GetImageFromFile(entry.Value.FilePath, entry.Value.IconIndex)?.GetBitmap() ?? bitmap;
            }
        }

        /// <summary>
        /// Writes the picture as an .ico holding one PNG-compressed image.
        /// </summary>
        public void SaveToFile(string path) => IconStorage.IconFileFormat.WritePngIcon(bitmap, path);
    }
}
