using System;

namespace MenuFlags
{
    /// <summary>
    /// The MF_* flags of a native menu item.
    /// </summary>
    [Flags]
    public enum ItemFlags : uint
    {
        ByPosition = 0x400,
    }
}
