using System;

namespace ShellAttributes
{
    /// <summary>
    /// The SVSI_* flags with which a shell view selects an item.
    /// </summary>
    [Flags]
    public enum AttributeFlags : uint
    {
        Deselect = 0x0,
    }
}
