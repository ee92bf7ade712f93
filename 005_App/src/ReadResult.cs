using System;

/// <summary>
/// CMF_* flags that Explorer passes to IContextMenu.QueryContextMenu.
/// </summary>
[Flags]
public enum ReadResult : uint
{
    Normal = 0,
    DefaultOnly = 1,
    VerbsOnly = 2,
    Explore = 4,
    NoVerbs = 8,
    CanRename = 0x10,
    NoDefault = 0x20,
    ExtendedVerbs = 0x100
}
