using System;
using System.IO;

/// <summary>
/// Where the Windows folder icon is (shell32.dll, index 3).
/// </summary>
public static class DefaultIconLocator
{
    public static IconLocation? GetDefault() => new IconLocation { FilePath = Path.Combine(Environment.SystemDirectory, "shell32.dll"), Index = 3 };
}
