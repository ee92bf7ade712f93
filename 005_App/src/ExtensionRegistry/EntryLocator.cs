using System.Drawing;
using CyneBex.Icons;

namespace ExtensionRegistry
{
    /// <summary>
    /// Gives an extension the product's own icon.
    /// </summary>
    public static class EntryLocator
    {
        public static bool RegisterIcon(string extension, Icon icon)
        {
            ThumbnailService.SaveIcon(icon, ExtensionManager.PrepareCacheFile(extension));
            return true;
        }

        public static bool RegisterName(string extension) => ExtensionManager.IsExtensionRegistered(extension);

        public static bool RegisterNamedIcon(string extension, string name, Icon icon)
        {
            return RegisterIcon(name, icon) && RegisterIcon(extension, icon);
        }
    }
}
