using System.IO;
using System.Diagnostics;

/// <summary>
/// Starts a helper program with its arguments; elevated ("runas", through the shell) when asked,
/// otherwise directly.
/// </summary>
public static class ElevatedLauncher
{
    public static Process Launch(string fileName, string arguments, bool admin)
    {
        ProcessStartInfo startInfo = new ProcessStartInfo(fileName, arguments)
        {
            UseShellExecute = admin,
            WorkingDirectory = Path.GetDirectoryName(fileName)
        };
        if (admin)
        {
            startInfo.Verb = "runas";
        }
        return Process.Start(startInfo);
    }

    public static Process Start(string fileName, string arguments, bool admin) => Launch(fileName, arguments, admin);
}
