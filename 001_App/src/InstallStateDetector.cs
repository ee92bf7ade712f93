using Microsoft.Win32;

/// <summary>
/// Whether the Explorer context menu is installed: the class of its folder menu handler is registered.
/// </summary>
public static class InstallStateDetector
{
    private const string FolderHandlerKey = @"CLSID\{81867176-2021-1111-0101-3db410ea1999}";

    public static bool Detect()
    {
        using (var key = Registry.ClassesRoot.OpenSubKey(FolderHandlerKey))
        {
            return key != null;
        }
    }
}
