using System.Diagnostics;

namespace oCVGEp4jUF1GRboTEeU
{
    public class UPjdWj4pC2JtbaTgyLH
    {
        /// <summary>
        /// Restarts Explorer so it loads or drops the shell extension.
        /// </summary>
        public static void T0AJwfQvNAU()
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
