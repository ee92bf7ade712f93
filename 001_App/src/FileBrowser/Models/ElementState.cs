using System;

namespace FileBrowser.Models
{
    /// <summary>
    /// Which items of a folder are listed (Folder/File are other spellings of Folders/NonFolders).
    /// Callers name App.Visibility, which would hide System.Windows.Visibility from every App.* namespace.
    /// </summary>
    [Flags]
    public enum ElementState
    {
        None = 0,
        Folders = 1,
        NonFolders = 2,
        Hidden = 4,
        Folder = Folders,
        File = NonFolders
    }
}
