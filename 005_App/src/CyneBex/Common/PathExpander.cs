using System;

namespace CyneBex.Common
{
    public static class PathExpander
    {
        public static string Expand(string path) => Environment.ExpandEnvironmentVariables(path);
    }
}
