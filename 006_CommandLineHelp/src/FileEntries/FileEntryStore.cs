using System.Collections.Generic;
using System.Drawing;
using ShellEntries;

namespace FileEntries
{
    public class FileEntryStore
    {
        private static readonly EntryStore<ShellEntry> store = new EntryStore<ShellEntry>("files.json");

        public static ShellEntry CreateColorEntry(string path, Color color)
        {
            return new ShellEntry { Path = path, Style = ColorTranslator.ToHtml(color) };
        }

        public static ShellEntry CreateIconEntry(string path, string iconPath)
        {
            return new ShellEntry { Path = path, Style = iconPath, IsIcon = true };
        }

        public static void AddEntries(List<ShellEntry> entries) => store.AddEntries(entries);

        public static bool RemoveEntries(List<string> paths) => store.RemoveEntries(paths);
    }
}
