using System;

namespace ShellInterop
{
    /// <summary>
    /// The SHGFI_* flags of SHGetFileInfo.
    /// </summary>
    [Flags]
    public enum FileInfoFlags : uint
    {
        SHGFI_ICON = 0x100,
        SHGFI_SYSICONINDEX = 0x4000,
        SHGFI_LINKOVERLAY = 0x8000,
        SHGFI_SMALLICON = 0x1,
        SHGFI_PIDL = 0x8,
    }
}
