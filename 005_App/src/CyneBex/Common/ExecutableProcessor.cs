using System;
using System.IO;
using System.Linq;

namespace CyneBex.Common
{
    /// <summary>
    /// Where the shell takes the icon of a folder or a drive from.
    /// </summary>
    public static class ExecutableProcessor
    {
        private static readonly string Shell32 = Path.Combine(Environment.SystemDirectory, "shell32.dll");

        /// <summary>
        /// The IconResource of the folder's desktop.ini, else the plain folder icon of shell32.
        /// </summary>
        public static IconLocation GetCachedIconLocation(string folder)
        {
            var ini = Path.Combine(folder, "desktop.ini");
            if (File.Exists(ini))
            {
                var line = File.ReadAllLines(ini).FirstOrDefault(l => l.Trim().StartsWith("IconResource=", StringComparison.OrdinalIgnoreCase));
                if (line != null)
                {
                    return Parse(line.Substring(line.IndexOf('=') + 1).Trim(), folder);
                }
            }
            return new IconLocation { resourcePath = Shell32, resourceIndex = 3 };
        }

        /// <summary>
        /// The icon named in the drive's autorun.inf, else the drive icon of shell32.
        /// </summary>
        public static IconLocation GetDriveIconLocation(char drive)
        {
            var root = drive + ":\\";
            var inf = Path.Combine(root, "autorun.inf");
            if (File.Exists(inf))
            {
                var line = File.ReadAllLines(inf).FirstOrDefault(l => l.Trim().StartsWith("icon=", StringComparison.OrdinalIgnoreCase));
                if (line != null)
                {
                    return Parse(line.Substring(line.IndexOf('=') + 1).Trim(), root);
                }
            }
            return new IconLocation { resourcePath = Shell32, resourceIndex = 8 };
        }

        private static IconLocation Parse(string value, string folder)
        {
            var parts = value.Split(',');
            int index = 0;
            if (parts.Length > 1)
            {
                int.TryParse(parts[1], out index);
            }
            var path = Environment.ExpandEnvironmentVariables(parts[0].Trim('"'));
            return new IconLocation { resourcePath = Path.Combine(folder, path), resourceIndex = index };
        }
    }
}
