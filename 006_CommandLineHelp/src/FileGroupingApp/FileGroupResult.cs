using System.Collections.Generic;

namespace FileGroupingApp
{
    public class FileGroupResult
    {
        internal readonly List<string> SelectedFiles = new List<string>();
        internal readonly List<string> FilePaths = new List<string>();
        internal readonly List<string> IgnoredFiles = new List<string>();
        internal readonly List<string> DirectoryPaths = new List<string>();
        internal readonly List<string> NoExistPaths = new List<string>();

        public bool HasSelectedFiles() => SelectedFiles.Count > 0;
        public List<string> GetSelectedFiles() => SelectedFiles;
        public List<string> GetFilePaths() => FilePaths;
        public List<string> GetIgnoredFiles() => IgnoredFiles;
        public List<string> GetDirectoryPaths() => DirectoryPaths;
        public List<string> GetNoExistPaths() => NoExistPaths;
        public List<string> GetMissingPaths() => GetNoExistPaths();
    }
}
