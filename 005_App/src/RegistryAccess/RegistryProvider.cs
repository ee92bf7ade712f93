/*
 * Opens a top-level hive in the requested registry view and returns it wrapped in
 * NativeRegistryKey.
 */
using Microsoft.Win32;

namespace RegistryAccess
{
    public class RegistryProvider : Interop.RegistryProviders.IRegistryAccessor
    {
        public App.Registry.IRegistryKeyHandle OpenBaseKey(RegistryHive hive, RegistryView view)
        {
            return new NativeRegistry.NativeRegistryKey(RegistryKey.OpenBaseKey(hive, view));
        }
    }
}
