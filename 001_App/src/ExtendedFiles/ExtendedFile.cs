using FileRecords;

namespace ExtendedFiles
{
    /// <summary>
    /// A folder the program gave a colour or an icon (folders.json); same fields as a file record.
    /// </summary>
    public class ExtendedFile : FileRecord
    {
    }
}
