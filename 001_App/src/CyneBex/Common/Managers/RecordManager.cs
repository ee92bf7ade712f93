using System;
using System.Collections.Generic;
using System.IO;
using SettingsPersistence;
using StyledPathRecords;

namespace CyneBex.Common.Managers
{
    /// <summary>
    /// One record list of the data folder (the file the shell extension reads too); every change,
    /// this program's or the one Colors.exe writes, is handed to the record pages.
    /// </summary>
    public class RecordManager<T> where T : RecordItem
    {
        private readonly string fileName;

        private FileSystemWatcher watcher;

        private event Action<List<T>> recordChange;

        public event Action<List<T>> RecordChange { add { recordChange += value; Watch(); } remove { recordChange -= value; } }

        public event Action<List<T>> FolderRecordChange { add { RecordChange += value; } remove { RecordChange -= value; } }

        public event Action<List<T>> FileRecordChange { add { RecordChange += value; } remove { RecordChange -= value; } }

        public event Action<List<T>> OverlayRecordChange { add { RecordChange += value; } remove { RecordChange -= value; } }

        public RecordManager(string fileName)
        {
            this.fileName = fileName;
        }

        private string FilePath => Path.Combine(AppPaths.DataDirectory, fileName);

        public List<T> GetRecords()
        {
            return File.Exists(FilePath) ? FileSerializer.Load<List<T>>(FilePath, true) ?? new List<T>() : new List<T>();
        }

        public void RemoveRecords(List<string> paths)
        {
            var records = GetRecords();
            records.RemoveAll(record => paths.Contains(record.Path));
            FileSerializer.Save(records, FilePath, true);
            recordChange?.Invoke(records);
        }

        private void Watch()
        {
            if (watcher != null || !Directory.Exists(AppPaths.DataDirectory))
            {
                return;
            }
            watcher = new FileSystemWatcher(AppPaths.DataDirectory, fileName);
            watcher.Changed += (s, e) => Reload();
            watcher.Created += (s, e) => Reload();
            watcher.EnableRaisingEvents = true;
        }

        /// <summary>
        /// A file its writer still holds or has only partly written is skipped; the writer's next
        /// change event reads it again.
        /// </summary>
        private void Reload()
        {
            try
            {
                recordChange?.Invoke(GetRecords());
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
