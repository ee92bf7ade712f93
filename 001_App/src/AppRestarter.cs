using System.Diagnostics;

/// <summary>
/// Restarts Windows Explorer (Restart is its callers' other name for it).
/// </summary>
public static class AppRestarter
{
    public static void Restart() => RestartExplorer();

    public static void RestartExplorer()
    {
        foreach (Process explorer in Process.GetProcessesByName("explorer"))
        {
            explorer.Kill();
            explorer.WaitForExit(5000);
        }
        // Windows starts the shell again by itself; this covers the case where it does not.
        if (Process.GetProcessesByName("explorer").Length == 0)
        {
            Process.Start("explorer.exe");
        }
    }
}
