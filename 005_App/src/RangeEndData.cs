using System;

/// <summary>
/// FOLDERFLAGS: the options of a folder view.
/// </summary>
[Flags]
public enum RangeEndData : uint
{
    None = 0,
}
