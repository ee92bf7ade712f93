using System.Diagnostics;

namespace WallpaperCore
{
    public static class ProcessRunner
    {
        public static void Execute(string path, string arguments, bool wait)
        {
            Process process = Process.Start(new ProcessStartInfo(path, arguments) { UseShellExecute = false });
            if (wait)
            {
                process.WaitForExit();
            }
        }
    }
}
