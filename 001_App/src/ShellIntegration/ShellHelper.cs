using System;

namespace ShellIntegration
{
    public static class ShellHelper
    {
        /// <summary>
        /// Whether the path names a place of the shell namespace rather than of the file system
        /// ("::{clsid}" or "shell:...").
        /// </summary>
        public static bool PathIsVirtualPath(string path)
        {
            return path.StartsWith("::") || path.StartsWith("shell:", StringComparison.OrdinalIgnoreCase);
        }
    }
}
