using System.IO;
using Microsoft.Win32;

namespace RunKeySetup
{
    public class AutoRunRegistrar
    {
        /// <summary>
        /// Adds the program to, or takes it out of, the machine's Run key.
        /// </summary>
        public static void SetAutoRun(string exePath, bool enable)
        {
            using (RegistryKey run = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Run"))
            {
                string name = Path.GetFileNameWithoutExtension(exePath);
                if (enable)
                {
                    run.SetValue(name, "\"" + exePath + "\"");
                }
                else
                {
                    run.DeleteValue(name, false);
                }
            }
        }
    }
}
