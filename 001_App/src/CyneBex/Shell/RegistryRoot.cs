using Microsoft.Win32;

namespace CyneBex.Shell
{
    /// <summary>
    /// The registry hives that the repair tool opens.
    /// </summary>
    public enum RegistryRoot
    {
        CurrentUser = RegistryHive.CurrentUser
    }
}
