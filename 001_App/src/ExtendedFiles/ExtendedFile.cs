using FileRecords;

namespace ExtendedFiles
{
    /// <summary>
    /// A folder the program gave a colour or an icon (folders.json); same fields as a file record.
    /// An IconPath "file|index" is an icon inside a file (tinted with Color), any other is a picture.
    /// </summary>
    public class ExtendedFile : FileRecord, IPathSource
    {
        string IPathSource.GetImagePath() => GetCustomIcon() == null ? IconPath : null;

        /// <summary>
        /// The icon setting: IconPath, or the folder itself when it has none (the default folder icon).
        /// </summary>
        public string GetIconLocation() => string.IsNullOrEmpty(IconPath) ? Path : IconPath;

        public string GetCustomIcon() => IconPath != null && IconPath.Contains("|") ? IconPath : null;
    }
}
