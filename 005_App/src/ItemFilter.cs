using System;

/// <summary>
/// This has a single flag bit, 0x2.
/// </summary>
[Flags]
public enum ItemFilter
{
    Items = 0x0002
}
