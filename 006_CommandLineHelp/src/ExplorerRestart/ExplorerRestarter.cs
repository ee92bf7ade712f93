using System.Diagnostics;

namespace ExplorerRestart
{
    public class ExplorerRestarter
    {
        /// <summary>
        /// Restarts Explorer so it loads or drops the shell extension.
        /// </summary>
        public static void RestartExplorer()
        {
            foreach (Process explorer in Process.GetProcessesByName("explorer"))
            {
                explorer.Kill();
                explorer.WaitForExit(5000);
            }
            Process.Start("explorer.exe");
        }
    }
}
