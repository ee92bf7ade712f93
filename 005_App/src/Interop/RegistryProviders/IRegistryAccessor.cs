using Microsoft.Win32;

namespace Interop.RegistryProviders
{
    /// <summary>
    /// Opens a hive's root key as a handle; the real registry and the in-memory tree both serve it.
    /// </summary>
    public interface IRegistryAccessor
    {
        App.Registry.IRegistryKeyHandle OpenBaseKey(RegistryHive hive, RegistryView view);
    }
}
