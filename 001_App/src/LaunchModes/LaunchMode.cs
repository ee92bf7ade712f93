namespace LaunchModes
{
    /// <summary>
    /// What the program is started for; Program.Main and AppLauncher branch on it.
    /// </summary>
    public enum LaunchLevel
    {
        Default,
        Normal,
        Dark,
        Win,
        SaveSettings,
        CleanTemp,
        ShowError,
        ShellCommand,
        Debug,
        StartCyneBexOnExit
    }

    /// <summary>
    /// The kind of item or page the program is started with.
    /// </summary>
    public enum LaunchMode
    {
        None,
        Folder,
        File,
        Set,
        InstallTemp,
        Complicated,
        Local,
        Colors,
        Asia,
        North,
        South
    }
}
