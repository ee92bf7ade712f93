using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace IconStorage
{
    /// <summary>
    /// A set of icons kept as one zip file, one entry "&lt;key&gt;.ico" per icon.
    /// </summary>
    public class IconLibrary : List<IconItem>
    {
        public void LoadFromFile(string path)
        {
            using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read))
            {
                LoadFromStream(stream);
            }
        }

        public void LoadFromStream(Stream stream)
        {
            Clear();
            using (ZipArchive archive = new ZipArchive(stream, ZipArchiveMode.Read, true))
            {
                foreach (ZipArchiveEntry entry in archive.Entries)
                {
                    IconFile item = new IconFile(Path.GetFileNameWithoutExtension(entry.Name));
                    using (Stream entryStream = entry.Open())
                    {
                        item.LoadFromStream(entryStream);
                    }
                    Add(item);
                }
            }
        }

        public void Save(string path, StorageFormat format)
        {
            using (FileStream stream = new FileStream(path, FileMode.Create, FileAccess.Write))
            using (ZipArchive archive = new ZipArchive(stream, ZipArchiveMode.Create))
            {
                foreach (IconItem item in this)
                {
                    using (Stream entryStream = archive.CreateEntry(item.GetName() + ".ico").Open())
                    {
                        item.SaveToStream(entryStream);
                    }
                }
            }
        }
    }
}
