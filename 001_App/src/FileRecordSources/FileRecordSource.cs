using System.Collections.Generic;
using CyneBex.Common.Managers;
using FileRecords;

namespace FileRecordSources
{
    public static class FileRecordSource
    {
        public static RecordManager<FileRecord> Instance { get; } = new RecordManager<FileRecord>("files.json");

        public static RecordManager<FileRecord> GetFileRecordManager() => Instance;

        public static List<FileRecord> GetCustomFileColor() => Instance.GetRecords();
    }
}
