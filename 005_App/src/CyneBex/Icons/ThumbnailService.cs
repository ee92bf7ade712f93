using System;
using System.Drawing;
using System.IO;

namespace CyneBex.Icons
{
    /// <summary>
    /// Reads, scales and writes the icon pictures of the previews and the icon cache.
    /// </summary>
    public static class ThumbnailService
    {
        public static CacheWriter GetIcon(string path, int index)
        {
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
            {
                return null;
            }
            var group = new CacheWriter();
            group.Load(path, index);
            return group.GetGroupIconCount() == 0 ? null : group;
        }

        public static CacheWriter ExtractIcon(string path, int index) => GetIcon(path, index);

        public static Bitmap GetMaxIcon(CacheWriter group) => group?.ExtractMaxSizeIcon()?.ToIcon().ToBitmap();

        public static Icon GetSizedIcon(CacheWriter group, int size) => group?.GetIcon(size);

        public static Image LoadImage(string path)
        {
            if (Path.GetExtension(path).ToLower() == ".ico")
            {
                var group = new CacheWriter();
                group.Load(path);
                return GetMaxIcon(group);
            }
            using (var stream = new MemoryStream(File.ReadAllBytes(path)))
            {
                return new Bitmap(stream);
            }
        }

        public static Bitmap CreateThumbnail(Image image, int size)
        {
            return image == null ? null : new Bitmap(image, size, size);
        }

        public static void WriteIconData(string base64, string path)
        {
            File.WriteAllBytes(path, Convert.FromBase64String(base64));
        }

        public static void SaveIcon(Icon icon, string path)
        {
            using (var stream = File.Create(path))
            {
                icon.Save(stream);
            }
        }
    }
}
