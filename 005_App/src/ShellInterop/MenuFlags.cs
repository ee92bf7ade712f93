using System;

namespace ShellInterop
{
    /// <summary>
    /// The MF_* flags of InsertMenu.
    /// </summary>
    [Flags]
    public enum MenuFlags : uint
    {
        ByPosition = 0x400,
    }
}
