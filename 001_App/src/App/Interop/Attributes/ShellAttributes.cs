using System;

namespace App.Interop.Attributes
{
    /// <summary>
    /// SFGAO attributes of a shell item.
    /// </summary>
    [Flags]
    public enum ShellAttributes : uint
    {
        FileSystem = 0x40000000,
        HasSubFolder = 0x80000000,
        Folder = 0x20000000,
        Browsable = 0x08000000,
        Hidden = 0x00080000,
        Link = 0x00010000
    }
}
