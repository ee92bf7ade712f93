using System.Diagnostics;

namespace ProcessLaunching
{
    public class ElevatedLauncher
    {
        /// <summary>
        /// Starts the program through the UAC prompt; a refused prompt throws a Win32Exception.
        /// </summary>
        public static Process StartElevated(string fileName, string arguments)
        {
            return Process.Start(new ProcessStartInfo(fileName, arguments)
            {
                UseShellExecute = true,
                Verb = "runas"
            });
        }
    }
}
