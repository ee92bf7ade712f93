using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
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
            file = Path.Combine(SettingsPersistence.SettingsStore.DataFolder(), fileName);
        }

        public List<T> Load()
        {
            return File.Exists(file) ? JsonConvert.DeserializeObject<List<T>>(Retry(() => File.ReadAllText(file))) : new List<T>();
        }

        private void Save(List<T> list)
        {
            string text = JsonConvert.SerializeObject(list, Formatting.Indented);
            Retry(() => { File.WriteAllText(file, text); return true; });
        }

        /// <summary>
        /// The main program and the shell extension read the file when it changes; a moment in
        /// which one of them holds it is waited out.
        /// </summary>
        private static TResult Retry<TResult>(Func<TResult> access)
        {
            for (int i = 0; ; i++)
            {
                try
                {
                    return access();
                }
                catch (IOException) when (i < 50)
                {
                    Thread.Sleep(20);
                }
            }
        }

        public void AddEntries(IEnumerable<T> entries)
        {
            lock (this)
            {
                var added = entries.ToList();
                var list = Load();
                list.RemoveAll(item => added.Any(entry => string.Equals(entry.Path, item.Path, StringComparison.OrdinalIgnoreCase)));
                list.InsertRange(0, added);
                Save(list);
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
                Save(list);
                return removed > 0;
            }
        }
    }
}
