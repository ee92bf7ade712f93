using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;

namespace ShellEntries
{
    /// <summary>
    /// A JSON file in the main program's data folder holding one entry per styled path, newest first (the
    /// shell extension lists the first ones as the recent); a new entry for a path replaces the old one.
    /// </summary>
    public class EntryStore<T> where T : ShellEntry
    {
        private readonly string file;

        public EntryStore(string fileName)
        {
            file = Path.Combine(DbTJXspSkYRBeJicB2n.SettingsStore.DataFolder(), fileName);
        }

        public List<T> Load()
        {
            return File.Exists(file) ? JsonConvert.DeserializeObject<List<T>>(File.ReadAllText(file)) : new List<T>();
        }

        public void AddEntries(IEnumerable<T> entries)
        {
            lock (this)
            {
                var added = entries.ToList();
                var list = Load();
                list.RemoveAll(item => added.Any(entry => string.Equals(entry.Path, item.Path, StringComparison.OrdinalIgnoreCase)));
                list.InsertRange(0, added);
                File.WriteAllText(file, JsonConvert.SerializeObject(list, Formatting.Indented));
            }
        }

        /// <summary>
        /// True when the store held an entry for any of the paths.
        /// </summary>
        public bool RemoveEntries(IEnumerable<string> paths)
        {
            lock (this)
            {
                var list = Load();
                int removed = list.RemoveAll(item => paths.Any(path => string.Equals(path, item.Path, StringComparison.OrdinalIgnoreCase)));
                File.WriteAllText(file, JsonConvert.SerializeObject(list, Formatting.Indented));
                return removed > 0;
            }
        }
    }
}
