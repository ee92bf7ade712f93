using System.IO;

namespace ExtensionRegistry
{
    /// <summary>
    /// Extensions whose icon the product keeps itself, one icon file per extension.
    /// </summary>
    public static class ExtensionManager
    {
        private static string Folder => Path.Combine(AppPaths.DataDirectory, "Extensions");

        public static string GetIconFilePath(string extension) => Path.Combine(Folder, extension.Trim('.') + ".ico");

        public static bool IsExtensionRegistered(string extension) => !string.IsNullOrEmpty(extension) && File.Exists(GetIconFilePath(extension));

        public static string PrepareCacheFile(string extension)
        {
            Directory.CreateDirectory(Folder);
            return GetIconFilePath(extension);
        }

        public static void RemoveExtension(string extension, bool deleteFile, bool notify)
        {
            if (deleteFile && IsExtensionRegistered(extension))
            {
                File.Delete(GetIconFilePath(extension));
            }
        }
    }
}
