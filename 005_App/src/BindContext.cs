using System;

/// <summary>
/// The SFGAO_* attribute mask passed in and out of IShellFolder.GetAttributesOf.
/// </summary>
[Flags]
public enum BindContext : uint
{
    None = 0,
}
