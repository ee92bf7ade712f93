using System;
using System.Collections.Generic;
using System.IO;
using DbTJXspSkYRBeJicB2n;
using O2mVOyFVFqopseZW0Hi;

namespace CyneBex.Common.Managers
{
    /// <summary>
    /// One record list of the data folder (the file the shell extension reads too); every change
    /// is written back and handed to the record pages.
    /// </summary>
    public class RecordManager<T> where T : RecordItem
    {
        private readonly string fileName;

        public event Action<List<T>> RecordChange;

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
            RecordChange?.Invoke(records);
        }
    }
}
