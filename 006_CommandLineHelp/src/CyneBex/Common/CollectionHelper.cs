using System;
using CyneBex.Icons;

namespace CyneBex.Common
{
    public class CollectionHelper
    {
        /// <summary>
        /// Splits an icon reference "file,index" or "file@index" (index 0 when absent); null for
        /// an empty reference.
        /// </summary>
        public static IconPathEntry? GetIconFilePaths(string iconPath)
        {
            if (string.IsNullOrEmpty(iconPath))
            {
                return null;
            }
            iconPath = Environment.ExpandEnvironmentVariables(iconPath.Trim('"'));
            int split = Math.Max(iconPath.LastIndexOf(','), iconPath.LastIndexOf('@'));
            if (split > 0 && int.TryParse(iconPath.Substring(split + 1), out int index))
            {
                return new IconPathEntry(iconPath.Substring(0, split).Trim('"'), index);
            }
            return new IconPathEntry(iconPath, 0);
        }
    }
}
