using System.IO;
using StyledPathRecords;

public static partial class FileHelper
{
    /// <summary>
    /// Sets the record's state from what its path is on disk now.
    /// </summary>
    public static void Refresh(RecordItem record)
    {
        var path = record.Path;
        if (string.IsNullOrEmpty(path))
            record.SetState(FileState.Unknown);
        else if (Directory.Exists(path))
            record.SetState(Path.GetPathRoot(path) == path ? FileState.Drive : FileState.Directory);
        else
            record.SetState(File.Exists(path) ? FileState.File : FileState.File_Not_Exit);
    }

    public static void RefreshState(RecordItem record) => Refresh(record);
}
