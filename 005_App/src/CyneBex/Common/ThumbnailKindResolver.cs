using System.Collections.Generic;
using System.IO;

namespace CyneBex.Common
{
    /// <summary>
    /// Tells a drive, a directory and a file apart by path.
    /// </summary>
    public static class ThumbnailKindResolver
    {
        public static TargetKind GetAppType(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return TargetKind.None;
            }
            if (path.Length <= 3 && path.EndsWith(":\\") || path.Length == 2 && path[1] == ':')
            {
                return TargetKind.Drive;
            }
            if (Directory.Exists(path))
            {
                return TargetKind.Directory;
            }
            return File.Exists(path) ? TargetKind.File : TargetKind.None;
        }

        public static void GroupByAppType(IEnumerable<string> paths, ref Dictionary<TargetKind, List<string>> groups)
        {
            groups = groups ?? new Dictionary<TargetKind, List<string>>();
            foreach (var path in paths)
            {
                var kind = GetAppType(path);
                if (!groups.ContainsKey(kind))
                {
                    groups[kind] = new List<string>();
                }
                groups[kind].Add(path);
            }
        }
    }
}
