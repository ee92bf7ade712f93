using System;

/// <summary>
/// Normal is 0, the default, and it has no bit of its own.
/// </summary>
[Flags]
public enum DisplayMode
{
    Normal = 0,
    InFolder = 0x1,
    ForParsing = 0x8000,
}
