using System;
using Microsoft.Win32;

namespace CyneBex.Shell
{
    public static class RegistryHelper
    {
        /// <summary>
        /// Opens a hive in the view of the system (the 64-bit view on a 64-bit Windows).
        /// </summary>
        public static RegistryKey OpenBaseKey(RegistryRoot root)
        {
            return RegistryKey.OpenBaseKey((RegistryHive)root, Environment.Is64BitOperatingSystem ? RegistryView.Registry64 : RegistryView.Default);
        }
    }
}
