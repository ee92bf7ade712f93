using System;

/// <summary>
/// The SHGDN_* flags of a display-name request.
/// </summary>
[Flags]
public enum MoveOptions
{
    Normal = 0,
}
