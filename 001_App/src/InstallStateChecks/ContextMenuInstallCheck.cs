namespace InstallStateChecks
{
    internal class ContextMenuInstallCheck
    {
        /// <summary>
        /// Whether the context menu is installed, read before the trial flag as SettingsViewModel reads them.
        /// </summary>
        internal static bool IsContextMenuInstalled() => InstallStateDetector.Detect();
    }
}
