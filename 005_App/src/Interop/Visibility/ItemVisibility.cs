using System;

namespace Interop.Visibility
{
    /// <summary>
    /// The SHCONTF_* flags: which kinds of children an enumeration asks for.
    /// </summary>
    [Flags]
    public enum ItemVisibility
    {
        Folders = 0x20,
        NonFolders = 0x40,
    }
}
