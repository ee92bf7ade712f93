using System.Collections.Generic;
using CyneBex.Common.Managers;
using ExtendedFiles;

namespace FolderRecordSources
{
    public static class FolderRecordSource
    {
        public static RecordManager<ExtendedFile> Instance { get; } = new RecordManager<ExtendedFile>("folders.json");

        public static RecordManager<ExtendedFile> GetFolderRecordManager() => Instance;

        public static List<ExtendedFile> GetCustomFolderColor() => Instance.GetRecords();
    }
}
