using System;

/// <summary>
/// GIL_* flags returned by IExtractIcon.GetIconLocation.
/// </summary>
[Flags]
public enum ResultFlags : uint
{
    None = 0,
    Simulate = 1,
    PerInstance = 2,
    PerClass = 4,
    NotFilename = 8,
    DontCache = 0x10
}
