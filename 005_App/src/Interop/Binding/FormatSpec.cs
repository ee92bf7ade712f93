using System;

namespace Interop.Binding
{
    /// <summary>
    /// The SHCONTF_* flags an item filter gives for the children of a folder item.
    /// </summary>
    [Flags]
    public enum FormatSpec
    {
        Folders = 0x20,
        NonFolders = 0x40,
    }
}
