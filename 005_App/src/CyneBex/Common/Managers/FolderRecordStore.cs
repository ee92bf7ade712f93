using System;
using System.Collections.Generic;

namespace CyneBex.Common.Managers
{
    /// <summary>
    /// The folders the program gave an icon or a colour.
    /// </summary>
    public class FolderRecordStore : RecordStore<FolderRecord>
    {
        private static readonly FolderRecordStore instance = new FolderRecordStore();

        private event Action<List<FolderRecord>> folderRecordChange;

        protected override string FileName => "folders.json";

        public static FolderRecordStore GetInstance() => instance;

        public event Action<List<FolderRecord>> FolderRecordChange
        {
            add { folderRecordChange += value; Watch(list => folderRecordChange?.Invoke(list)); }
            remove { folderRecordChange -= value; }
        }

        public static List<FolderRecord> GetFolderRecords() => instance.Load();
    }
}
