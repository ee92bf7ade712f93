using System.Drawing;
using System.IO;

namespace CyneBex.Icons
{
    public class IconFileReader
    {
        /// <summary>
        /// Reads the largest image of an .ico file; PNG-compressed entries are read as PNG.
        /// </summary>
        public static IconImage GetImageFromFile(string path)
        {
            byte[] data = File.ReadAllBytes(path);
            int count = System.BitConverter.ToInt16(data, 4);
            int best = 0;
            for (int i = 1; i < count; i++)
            {
                // A width byte of 0 means 256.
                if ((data[6 + 16 * i] == 0 ? 256 : data[6 + 16 * i]) > (data[6 + 16 * best] == 0 ? 256 : data[6 + 16 * best]))
                {
                    best = i;
                }
            }
            int size = System.BitConverter.ToInt32(data, 6 + 16 * best + 8);
            int offset = System.BitConverter.ToInt32(data, 6 + 16 * best + 12);
            if (data[offset] == 0x89 && data[offset + 1] == (byte)'P')
            {
                return new IconImage(new Bitmap(new MemoryStream(data, offset, size)));
            }
            int width = data[6 + 16 * best] == 0 ? 256 : data[6 + 16 * best];
            using (var icon = new Icon(path, width, width))
            {
                return new IconImage(icon.ToBitmap());
            }
        }
    }
}
