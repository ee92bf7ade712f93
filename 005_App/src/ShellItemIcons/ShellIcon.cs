/*
 * Supplies icons for item nodes and caches them in a shared static dictionary keyed by app path
 * or, failing that, file path. Lookups try the node's own file, then a per-app .ico under the
 * default icons folder, then the built-in file or folder icon by app type.
 * ClearSearchFolderPathIcons empties the cache so later calls load from disk again.
 */
using CyneBex.Common;
using CyneBex.Icons;
using CyneBex.Shell.Properties;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Runtime.CompilerServices;

namespace ShellItemIcons
{
    public class ShellIcon
    {
        static Dictionary<string, Icon> iconDictionary = new Dictionary<string, Icon>();

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Icon GetDefaultIcon() => Resources.file;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Icon GetFolderIcon() => Resources.folder;


        /// <summary>
        /// Drops the cached icons, so the next request loads them from their paths again.
        /// </summary>
        public static void ClearSearchFolderPathIcons() => iconDictionary.Clear();

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Bitmap GetBitmapResource(string key)
        {
            // Unknown keys give null; a resource that exists but is not a Bitmap makes the cast
            // throw.
            object obj = Resources.ResourceManager.GetObject(key);

            if(obj != null)
            {
                return (Bitmap)obj;
            }
            return null;
        }

        /// <summary>
        /// Resolution order is the node's own file, then DefaultIconsPath\&lt;AppPath&gt;.ico, then
        /// the app type number as the name, e.g. type 2 gives DefaultIconsPath\2.ico.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetIconFilePath(ItemNode app)
        {
            if(!string.IsNullOrEmpty(app.FilePath))
            {
                return app.FilePath;
            }

            if (!string.IsNullOrEmpty(app.AppPath))
            {
                return Path.Combine(ItemFactory.DefaultIconsPath, app.AppPath + ".ico");
            }

            return Path.Combine(ItemFactory.DefaultIconsPath, app.GetAppType() + ".ico");
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Icon GetIcon(ItemNode app)
        {
            Icon result = null;
            // The key prefers AppPath while loading below prefers FilePath. A null result is
            // stored too, so it keeps being returned as null until the cache is cleared.
            string iconId = app.AppPath ?? app.FilePath;

            if(iconId != null && iconDictionary.ContainsKey(iconId))
            {
                return iconDictionary[iconId];
            }

            if (!string.IsNullOrEmpty(app.FilePath))
            {
                result = ThumbnailRenderer.GetIconInfo(app.FilePath).Value.ExtractMaxSizeIcon().ToIcon();
            }
            else if(!string.IsNullOrEmpty(app.AppPath))
            {
                result = GetZustomAppIcon(app.AppPath);
            }
            else
            {
                // Types other than 1 and 2 leave the result null.
                int type = app.GetAppType();

                if (type == 1)
                {
                    result = GetDefaultIcon();
                }
                else if (type == 2)
                {
                    result = GetFolderIcon();
                }
            }

            if(iconId != null)
            {
                iconDictionary[iconId] = result;
            }
            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Icon GetZustomAppIcon(string appPath)
        {
            string filePath = Path.Combine(ItemFactory.DefaultIconsPath, appPath + ".ico");

            // When the .ico is absent the shell capability call is made first; the path is read
            // afterwards in either case.
            if (!File.Exists(filePath))
            {
                ShellCapabilities.GetZustomApplicationIcon(appPath);
            }
            return ThumbnailRenderer.GetIconInfo(filePath).Value.ExtractMaxSizeIcon().ToIcon();
        }
    }
}
