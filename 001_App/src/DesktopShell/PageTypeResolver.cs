using System.Collections.Generic;
using System.IO;
using System.Linq;
using LaunchModes;

namespace DesktopShell
{
    /// <summary>
    /// The page a path dropped on the main window belongs to.
    /// </summary>
    public static class PageTypeResolver
    {
        /// <summary>
        /// Folder for a folder, File for a file, None for a path that does not exist.
        /// </summary>
        public static LaunchMode FindPackageFileExist(string path)
        {
            if (Directory.Exists(path))
                return LaunchMode.Folder;
            if (File.Exists(path))
                return LaunchMode.File;
            return LaunchMode.None;
        }

        /// <summary>
        /// Groups the paths by their page; paths that do not exist are left out.
        /// </summary>
        public static void CheckParcelableFile(List<string> paths, ref Dictionary<LaunchMode, List<string>> packageItem)
        {
            packageItem = paths.GroupBy(FindPackageFileExist)
                .Where(group => group.Key != LaunchMode.None)
                .ToDictionary(group => group.Key, group => group.ToList());
        }
    }
}
