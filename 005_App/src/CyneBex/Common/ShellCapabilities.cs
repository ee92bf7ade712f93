using System.IO;
using CyneBex.Icons;

namespace CyneBex.Common
{
    public static class ShellCapabilities
    {
        /// <summary>
        /// Saves the icon of an application as the icon file its category node reads.
        /// </summary>
        public static void GetZustomApplicationIcon(string appPath)
        {
            var group = ThumbnailService.GetIcon(appPath, 0);
            if (group == null || group.GetGroupIconCount() == 0)
            {
                return;
            }
            Directory.CreateDirectory(ItemFactory.DefaultIconsPath);
            group.Save(Path.Combine(ItemFactory.DefaultIconsPath, appPath + ".ico"));
        }
    }
}
