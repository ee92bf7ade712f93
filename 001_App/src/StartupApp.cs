extern alias shell;

/// <summary>
/// Whether the shell extension's overlay handler of an icon type is registered.
/// </summary>
public static class StartupApp
{
    public static bool CheckService(IconType2 type) => shell::ShellHandlers.HandlerRegistry.IsOverlayRegistered((OverlayIconLibrary.IconId)(int)type);
}
