using System;
using System.Collections.Generic;
using System.IO;

namespace CyneBex.Common.Managers
{
    /// <summary>
    /// A list of records that the main program keeps in a JSON file of its data folder; the list
    /// is read again and handed on whenever the file changes.
    /// </summary>
    public abstract class RecordStore<T>
    {
        private FileSystemWatcher watcher;

        protected abstract string FileName { get; }

        protected string FilePath => Path.Combine(AppPaths.DataDirectory, FileName);

        public List<T> Load()
        {
            return File.Exists(FilePath) ? ObjectStore.Load<List<T>>(FilePath, true) ?? new List<T>() : new List<T>();
        }

        protected void Watch(Action<List<T>> changed)
        {
            if (watcher != null || !Directory.Exists(AppPaths.DataDirectory))
            {
                return;
            }
            watcher = new FileSystemWatcher(AppPaths.DataDirectory, FileName);
            watcher.Changed += (s, e) => Reload(changed);
            watcher.Created += (s, e) => Reload(changed);
            watcher.EnableRaisingEvents = true;
        }

        /// <summary>
        /// Runs in Explorer on a pool thread: a file its writer still holds or has only partly
        /// written is skipped, and the writer's next change event reads it again.
        /// </summary>
        private void Reload(Action<List<T>> changed)
        {
            try
            {
                changed(Load());
            }
            catch (IOException)
            {
            }
            catch (Newtonsoft.Json.JsonException)
            {
            }
        }
    }
}
