using Microsoft.Win32;
using g5kOUsNXK5dVhvZIQ0P;

namespace Djeu1ANMt9qgeNUrc0S
{
    public class kcWjxUNJ0RL8cLpRAlI
    {
        /// <summary>
        /// Opens a hive in the 64-bit view on a 64-bit system, whatever the helper's bitness.
        /// </summary>
        public static RegistryKey VUaWdIwKiUk(cPvFVrN02oG6shiSSg9 hive)
        {
            return RegistryKey.OpenBaseKey(hive == cPvFVrN02oG6shiSSg9.LocalMachine ? RegistryHive.LocalMachine : RegistryHive.CurrentUser, System.Environment.Is64BitOperatingSystem ? RegistryView.Registry64 : RegistryView.Default);
        }
    }
}
