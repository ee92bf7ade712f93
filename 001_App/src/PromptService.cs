using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using ShellIntegration;

/// <summary>
/// Builds the requests that ContextMenuRegistrar sends to Colors.exe for paths, and tells whether
/// the program runs as a packaged (MSIX) app, where the request goes over the "Admin" channel.
/// </summary>
public static class PromptService
{
    private const int AppModelErrorNoPackage = 15700;

    [DllImport("kernel32.dll", CharSet = CharSet.Unicode)]
    private static extern int GetCurrentPackageFullName(ref int packageFullNameLength, StringBuilder packageFullName);

    public static bool IsPackaged()
    {
        try
        {
            int length = 0;
            return GetCurrentPackageFullName(ref length, null) != AppModelErrorNoPackage;
        }
        catch (System.Exception)
        {
            // No package API (before Windows 8, or not Windows at all): not packaged.
            return false;
        }
    }

    public static bool HasExecutePermission() => IsPackaged();

    /// <summary>
    /// The note shown beside the context-menu switch: "installed" once the menu is registered.
    /// </summary>
    public static string GetPromptInfo() => InstallStateDetector.Detect() ? Localization2.UiStrings.installed : string.Empty;

    /// <summary>
    /// Paths plus a colour or icon style, with the name it is shown under.
    /// </summary>
    public static RegistryCommandBuilder BuildStyleArgs(IEnumerable<string> paths, string style, string styleName)
    {
        RegistryCommandBuilder args = new RegistryCommandBuilder();
        args.SetPaths(paths.ToList());
        args.SetStyle(style);
        args.SetStyleName(styleName);
        return args;
    }

    /// <summary>
    /// Paths plus an overlay kind; IconType2.None takes the overlay off.
    /// </summary>
    public static RegistryCommandBuilder BuildOverlayArgs(IEnumerable<string> paths, IconType2 type, string styleName)
    {
        RegistryCommandBuilder args = new RegistryCommandBuilder();
        args.SetPaths(paths.ToList());
        args.SetOverlay((int)type);
        args.SetStyleName(styleName);
        return args;
    }

    /// <summary>
    /// Paths that go back to their default icons.
    /// </summary>
    public static RegistryCommandBuilder BuildSendToArgs(IEnumerable<string> paths)
    {
        RegistryCommandBuilder args = new RegistryCommandBuilder();
        args.SetPaths(paths.ToList());
        args.SetDefault(true);
        return args;
    }
}
