using System.Drawing;
using System.IO;

namespace IconStorage
{
    /// <summary>
    /// One icon of an icon library: its key and the bytes of its .ico image.
    /// </summary>
    public class IconItem
    {
        private string name;
        private byte[] data;

        public string GetName() => name;

        public void SetName(string name) => this.name = name;

        public void ClearImages() => data = null;

        public void LoadFromStream(Stream stream)
        {
            if (stream.CanSeek)
            {
                stream.Position = 0;
            }
            MemoryStream memoryStream = new MemoryStream();
            stream.CopyTo(memoryStream);
            data = memoryStream.ToArray();
        }

        public void LoadFromFile(string path)
        {
            using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read))
            {
                LoadFromStream(stream);
            }
        }

        public void SaveToStream(Stream stream) => stream.Write(data, 0, data.Length);

        public Icon ToIcon(int size = 0) => data == null ? null : new Icon(new MemoryStream(data), size, size);
    }
}
