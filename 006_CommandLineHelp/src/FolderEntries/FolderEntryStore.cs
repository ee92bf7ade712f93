using System.Collections.Generic;
using System.Drawing;
using ShellEntries;
using ShellLinks;

namespace FolderEntries
{
    public class FolderEntryStore
    {
        private static readonly EntryStore<ShellLink> store = new EntryStore<ShellLink>("folders.json");

        public static ShellLink CreateColorEntry(string path, Color color)
        {
            return new ShellLink { Path = path, Style = ColorTranslator.ToHtml(color) };
        }

        public static ShellLink CreateIconEntry(string path, string iconFile, bool isIcon)
        {
            return new ShellLink { Path = path, Style = iconFile, IsIcon = isIcon };
        }

        public static void AddEntries(List<ShellLink> entries) => store.AddEntries(entries);

        public static bool RemoveEntries(List<string> paths) => store.RemoveEntries(paths);
    }
}
