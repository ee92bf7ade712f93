using System;

/// <summary>
/// The SFGAO_* attribute mask asked for and returned by IShellItem.GetAttributes.
/// </summary>
[Flags]
public enum EnumerationState : uint
{
    None = 0,
}
