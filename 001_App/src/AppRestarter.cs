using System.Diagnostics;
using System.Windows;

/// <summary>
/// Restarts this program or Windows Explorer.
/// </summary>
public static class AppRestarter
{
    public static void Restart()
    {
        Process.Start(Process.GetCurrentProcess().MainModule.FileName);
        Application.Current.Shutdown();
    }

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
