using System;

namespace Interop.Visibility
{
    /// <summary>
    /// The SFGAO_* attributes of a shell item.
    /// </summary>
    [Flags]
    public enum ItemFlags : uint
    {
        None = 0,
        CanCopy = 0x1,
        CanMove = 0x2,
        CanLink = 0x4,
        StorageAncestor = 0x800000,
        CanRename = 0x10,
        CanDelete = 0x20,
        DropTarget = 0x100,
        FileSystemAncestor = 0x10000000,
        Folder = 0x20000000,
        FileSystem = 0x40000000,
        HasSubfolder = 0x80000000,
        Browsable = 0x8000000,
    }
}
