using System;

/// <summary>
/// The values are uint. The attributes mark them obsolete, so using them gives a compiler warning.
/// </summary>
public enum DeprecatedCodes : uint
{
    [Obsolete]
    PrimaryCode = 0x44,

    [Obsolete]
    SecondaryCode = 0x48,
}
