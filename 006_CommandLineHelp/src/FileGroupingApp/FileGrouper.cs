using System.Collections.Generic;
using System.IO;
using System.Linq;
using IconFileTypes;

namespace FileGroupingApp
{
    public class FileGrouper
    {
        /// <summary>
        /// Sorts paths into files that have an extension (those whose type is not yet prepared
        /// for per-file icons are also listed apart), files without one, folders and paths that do
        /// not exist.
        /// </summary>
        public static FileGroupResult GroupByExtension(IEnumerable<string> paths)
        {
            var result = new FileGroupResult();
            foreach (string path in paths)
            {
                if (Directory.Exists(path))
                {
                    result.DirectoryPaths.Add(path);
                }
                else if (!File.Exists(path))
                {
                    result.NoExistPaths.Add(path);
                }
                else if (string.IsNullOrEmpty(Path.GetExtension(path)))
                {
                    result.IgnoredFiles.Add(path);
                }
                else
                {
                    result.SelectedFiles.Add(path);
                }
            }
            result.FilePaths.AddRange(result.SelectedFiles.Where(file => !PathTypeChecker.IsSupported(file)));
            return result;
        }
    }
}
