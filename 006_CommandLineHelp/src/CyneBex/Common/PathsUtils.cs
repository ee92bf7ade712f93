using System.Collections.Generic;
using System.IO;
using System.Linq;
using StyleTargetKinds;

namespace CyneBex.Common
{
    public class PathsUtils
    {
        /// <summary>
        /// Sorts the paths into drives ("E", "E:" or "E:\"), folders and files; a path that is
        /// none of these is Unsupported. False when there is no path at all.
        /// </summary>
        public static bool ClassifyPathsOfType(IEnumerable<string> paths, ref Dictionary<ItemType, List<string>> classifyPathsOfType)
        {
            if (paths == null || !paths.Any())
            {
                return false;
            }
            classifyPathsOfType = paths.GroupBy(GetKind).ToDictionary(group => group.Key, group => group.ToList());
            return true;
        }

        private static ItemType GetKind(string path)
        {
            if (path.Length <= 3 && char.IsLetter(path[0]) && path.Substring(1).TrimEnd('\\') is string rest && (rest == "" || rest == ":"))
            {
                return ItemType.Drive;
            }
            if (Directory.Exists(path))
            {
                return ItemType.Folder;
            }
            return File.Exists(path) ? ItemType.File : ItemType.Unsupported;
        }
    }
}
