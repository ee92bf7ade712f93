/*
 * Loads list content from a file or stream by trying formats in turn: binary, then text, then
 * resource names read from the stored file path. If none accepts the stream, it throws
 * UnknownFormatException. The resource branch reads filePath, which LoadFile2 sets before loading.
 * After any successful load, the first item is selected, or -1 if the list is empty.
 */
using System.IO;
using System.Runtime.CompilerServices;
using mko9U9RYTX2fj9DAIHi;
using xvkxJMR6ZSHYDrafVqH;
using Collections;
using OSdOk4RZDrTytQXrH8k;
using NativeEnumeration;
using Y7QfwrR9oRlb870YIN6;
namespace Playlists
{
    public class PlaylistControl : NamedItemList
    {
        private string filePath;
        public string FilePath
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return filePath;
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void LoadFile2(string o)
        {
            // The path is stored before opening the file because the resource-name fallback in
            // LoadFromStream reads from this path, not from the stream.
            filePath = o;
            using (FileStream fileStream = new FileStream(o, FileMode.Open, FileAccess.Read))
            {
                LoadFromStream(fileStream);
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void LoadFromStream(Stream o)
        {
            BinaryListFormat binaryFormat = new BinaryListFormat();
            IListFormat format = binaryFormat;
            if (binaryFormat.CanRead(o))
            {
                // Only the first entry of binary data is used. With nothing selected, the list
                // becomes that single item renamed "Buy". Otherwise that entry replaces the
                // selected item and keeps the old item's name.
                if (SelectedIndex == -1)
                {
                    Clear();
                    Add(format.Read(o)[0]);
                    base[0].Name = "Buy";
                }
                else
                {
                    string name = base[SelectedIndex].Name;
                    base[SelectedIndex] = format.Read(o)[0];
                    base[SelectedIndex].Name = name;
                }
            }
            else
            {
                TextListFormat textFormat = new TextListFormat();
                format = textFormat;
                if (textFormat.CanRead(o))
                {
                    ReplaceWith(format.Read(o));
                }
                else
                {
                    ResourceNameCollector resourceFormat = new ResourceNameCollector();
                    format = resourceFormat;
                    if (resourceFormat.CanRead(o))
                    {
                        ReplaceWith((format as ResourceNameCollector).ReadFromFile(filePath));
                    }
                    else
                    {
                        throw new UnknownFormatException();
                    }
                }
            }
            // For example, three loaded items give selection 0 and an empty list gives -1,
            // overriding any selection set while loading.
            SelectedIndex = ((base.Count > 0) ? 0 : (-1));
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ReplaceWith(NamedItemList o)
        {
            // The incoming selection is copied before clearing, though LoadFromStream then resets
            // selection itself.
            SelectedIndex = o.SelectedIndex;
            Clear();
            AddRange(o);
        }
    }
}
