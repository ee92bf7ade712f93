namespace iwV34l5WNkOPoR4Hgy7
{
    internal class zLLcPl5vUen5qyn5DAW
    {
        /// <summary>
        /// Whether the context menu is installed, read before the trial flag as SettingsViewModel reads them.
        /// </summary>
        internal static bool vvFNhQGeNWa() => InstallStateDetector.Detect();
    }
}
