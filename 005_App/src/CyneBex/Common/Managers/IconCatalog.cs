using System;
using System.Collections.Generic;
using System.Linq;

namespace CyneBex.Common.Managers
{
    /// <summary>
    /// The files the program gave an icon or a colour.
    /// </summary>
    public class IconCatalog : RecordStore<FileRecord>
    {
        private static readonly IconCatalog instance = new IconCatalog();

        private event Action<List<FileRecord>> fileRecordChange;

        protected override string FileName => "files.json";

        public static IconCatalog GetInstance() => instance;

        public event Action<List<FileRecord>> FileRecordChange
        {
            add { fileRecordChange += value; Watch(list => fileRecordChange?.Invoke(list)); }
            remove { fileRecordChange -= value; }
        }

        public static List<FileRecord> GetFileRecord() => instance.Load();

        public static FileRecord FindRecord(string path)
        {
            return GetFileRecord().FirstOrDefault(r => string.Equals(r.Path, path, StringComparison.OrdinalIgnoreCase));
        }

        public bool Contains(string path) => FindRecord(path) != null;
    }
}
