using System.Drawing;
using System.IO;

namespace CyneBex.Common
{
    /// <summary>
    /// The pictures of the menus and previews: the custom icon the user chose, or the pictures
    /// embedded in this assembly.
    /// </summary>
    public static class IconProvider
    {
        public static Bitmap GetCustomIcon()
        {
            var path = Host.GetInstance().GetSettings().GetCustomIconPath();
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
            {
                return null;
            }
            if (Path.GetExtension(path).ToLower() == ".ico")
            {
                using (var icon = new Icon(path))
                {
                    return icon.ToBitmap();
                }
            }
            return new Bitmap(path);
        }

        public static Bitmap GetBackgroundIcon() => ImageLoader.Load("background-32x32.png");

        public static Bitmap GetFolderIcon() => ImageLoader.Load("folder-32x32.png");

        public static Bitmap GetFolderBitmap() => GetFolderIcon();

        public static Bitmap GetMagicBitmap() => ImageLoader.Load("magic-32x32.png");

        public static Bitmap GetDevicesBitmap() => ImageLoader.Load("devices-32x32.png");

        public static Bitmap GetEmojiBitmap(string path) => IconExtractor.GetIconByFilename(path, false)?.ToBitmap();

        public static Bitmap GetDriveBitmap(string path) => IconExtractor.GetIconByFilename(path, false)?.ToBitmap();
    }
}
