using Microsoft.Win32;
using RegistryScopes;

namespace RegistryBitnessViews
{
    public class RegistryHiveOpener
    {
        /// <summary>
        /// Opens a hive in the 64-bit view on a 64-bit system, whatever the helper's bitness.
        /// </summary>
        public static RegistryKey OpenNativeBaseKey(RegistryScope hive)
        {
            return RegistryKey.OpenBaseKey(hive == RegistryScope.LocalMachine ? RegistryHive.LocalMachine : RegistryHive.CurrentUser, System.Environment.Is64BitOperatingSystem ? RegistryView.Registry64 : RegistryView.Default);
        }
    }
}
