using System;

/// <summary>
/// GIL_* flags passed in to IExtractIcon.GetIconLocation.
/// </summary>
[Flags]
public enum CommandContext : uint
{
    None = 0,
    OpenIcon = 1,
    ForShell = 2,
    Async = 0x20,
    DefaultIcon = 0x40,
    ForShortcut = 0x80
}
