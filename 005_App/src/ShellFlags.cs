using System;

/// <summary>
/// Flags enum. Disabled is 0, so it cannot be tested with HasFlag. Compare for equality instead.
/// </summary>
[Flags]
public enum ShellFlags
{
    Disabled = 0,
    Listener = 1,
    System = 2,
    File = 4
}
