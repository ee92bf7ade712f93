using System;

namespace App.Flags
{
    /// <summary>
    /// SHCONTF flags of IShellFolder.EnumObjects.
    /// </summary>
    [Flags]
    public enum DropFlags
    {
        None = 0,
        Folders = 0x20,
        NonFolders = 0x40,
        IncludeHidden = 0x80
    }
}
