using System.Diagnostics;

namespace ShellIntegration
{
    /// <summary>
    /// What a style request needs before it is sent: Explorer, which shows and refreshes the styled
    /// folders, must be running.
    /// </summary>
    internal static class PrerequisiteChecker
    {
        internal static string Validate()
        {
            if (Process.GetProcessesByName("explorer").Length == 0)
            {
                return Localization2.UiStrings.sysResatExplorer;
            }
            return null;
        }
    }
}
