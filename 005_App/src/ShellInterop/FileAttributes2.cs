using System;

namespace ShellInterop
{
    /// <summary>
    /// The FILE_ATTRIBUTE_* bits passed to SHGetFileInfo.
    /// </summary>
    [Flags]
    public enum FileAttributes2 : uint
    {
        None = 0,
    }
}
