using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace IconStorage
{
    /// <summary>
    /// The .ico file format as the main program and Colors.exe write it.
    /// </summary>
    public static class IconFileFormat
    {
        /// <summary>
        /// Writes the bitmap (at most 256 by 256) as a one-image icon file holding PNG data. An icon
        /// written before is replaced even where a folder hid it (a hidden file cannot be created over).
        /// </summary>
        public static void WritePngIcon(Bitmap bitmap, string path)
        {
            if (File.Exists(path))
            {
                File.SetAttributes(path, FileAttributes.Normal);
            }
            using (var png = new MemoryStream())
            using (var writer = new BinaryWriter(File.Create(path)))
            {
                bitmap.Save(png, ImageFormat.Png);
                writer.Write((short)0);
                writer.Write((short)1);
                writer.Write((short)1);
                // Width and height 256 are stored as 0.
                writer.Write((byte)(bitmap.Width >= 256 ? 0 : bitmap.Width));
                writer.Write((byte)(bitmap.Height >= 256 ? 0 : bitmap.Height));
                writer.Write((byte)0);
                writer.Write((byte)0);
                writer.Write((short)1);
                writer.Write((short)32);
                writer.Write((int)png.Length);
                writer.Write(22);
                writer.Write(png.ToArray());
            }
        }
    }
}
