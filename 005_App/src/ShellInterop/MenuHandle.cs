using System;

namespace ShellInterop
{
    /// <summary>
    /// The TPM_* flags of TrackPopupMenuEx.
    /// </summary>
    [Flags]
    public enum MenuHandle : uint
    {
        ReturnCommand = 0x100,
    }
}
