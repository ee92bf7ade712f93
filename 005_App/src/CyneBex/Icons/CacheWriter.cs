using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

namespace CyneBex.Icons
{
    /// <summary>
    /// An icon group: every image of an .ico file, or the large and small icon of a resource in an
    /// executable or library.
    /// </summary>
    public class CacheWriter
    {
        protected readonly List<Icon> images = new List<Icon>();

        [DllImport("shell32.dll", CharSet = CharSet.Unicode)]
        private static extern uint ExtractIconEx(string file, int index, IntPtr[] large, IntPtr[] small, uint count);

        [DllImport("user32.dll")]
        private static extern bool DestroyIcon(IntPtr icon);

        public void Load(string path, int index = 0)
        {
            images.Clear();
            if (Path.GetExtension(path).ToLower() == ".ico")
            {
                var data = File.ReadAllBytes(path);
                int count = BitConverter.ToUInt16(data, 4);
                for (int i = 0; i < count; i++)
                {
                    int width = data[6 + i * 16] == 0 ? 256 : data[6 + i * 16];
                    int height = data[7 + i * 16] == 0 ? 256 : data[7 + i * 16];
                    using (var stream = new MemoryStream(data))
                    {
                        images.Add(new Icon(stream, width, height));
                    }
                }
                return;
            }
            var large = new IntPtr[1];
            var small = new IntPtr[1];
            ExtractIconEx(path, index, large, small, 1);
            foreach (var handle in new[] { large[0], small[0] }.Where(h => h != IntPtr.Zero))
            {
                images.Add((Icon)Icon.FromHandle(handle).Clone());
                DestroyIcon(handle);
            }
        }

        public int GetGroupIconCount() => images.Count;

        public IconResource GetGroupIconResource(int index) => new IconResource(images[index]);

        public IconResource ExtractMaxSizeIcon() => images.Count == 0 ? null : new IconResource(images.OrderByDescending(i => i.Width).First());

        public Icon GetIcon(int size) => images.OrderBy(i => Math.Abs(i.Width - size)).FirstOrDefault();

        public void Save(string path)
        {
            using (var stream = File.Create(path))
            {
                ExtractMaxSizeIcon()?.ToIcon().Save(stream);
            }
        }
    }
}
