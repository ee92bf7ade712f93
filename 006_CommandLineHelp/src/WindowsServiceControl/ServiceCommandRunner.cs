using System.Diagnostics;
using Localization;

namespace WindowsServiceControl
{
    /// <summary>
    /// Starts and stops the program's Windows service (not part of these sources); its name is
    /// the hidden string Execute logs the service step under.
    /// </summary>
    public class ServiceCommandRunner
    {
        private static void RunServiceCommand(string command)
        {
            var info = new ProcessStartInfo("sc.exe", command + " \"" + Messages.Q6ZWDgSF1v(5194) + "\"")
            {
                CreateNoWindow = true,
                UseShellExecute = false
            };
            Process.Start(info)?.WaitForExit(10000);
        }

        public static void StartService() => RunServiceCommand("start");

        public static void StopService() => RunServiceCommand("stop");
    }
}
