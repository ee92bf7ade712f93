using System.Diagnostics;

/// <summary>
/// Copies of this program that run without a window (the shell-command, debug and on-exit launch levels).
/// </summary>
public static class BackgroundService
{
    /// <summary>
    /// Ends every other copy of this program that has no main window.
    /// </summary>
    public static void CloseAllProcessBg()
    {
        using (Process current = Process.GetCurrentProcess())
        {
            foreach (Process process in Process.GetProcessesByName(current.ProcessName))
            {
                using (process)
                {
                    if (process.Id != current.Id && process.MainWindowHandle == System.IntPtr.Zero)
                    {
                        process.Kill();
                    }
                }
            }
        }
    }
}
