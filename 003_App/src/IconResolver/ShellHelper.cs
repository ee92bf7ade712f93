using System;
using System.IO;
using System.Linq;

namespace IconResolver
{
    /// <summary>
    /// Where a folder's icon comes from: its desktop.ini, else the shell's plain folder icon.
    /// </summary>
    public static class ShellHelper
    {
        private const string FolderIcon = @"%SystemRoot%\System32\shell32.dll";

        /// <summary>
        /// The icon the folder's desktop.ini sets (IconResource or IconFile, "file,index"), as written
        /// there; without one, the shell's plain folder icon.
        /// </summary>
        public static DesktopIconInfo GetSetSystemDesktopIconInfo(string folderPath)
        {
            string desktopIni = Path.Combine(folderPath, "desktop.ini");
            string line = File.Exists(desktopIni) ? File.ReadAllLines(desktopIni).FirstOrDefault(text => text.StartsWith("IconResource=", StringComparison.OrdinalIgnoreCase) || text.StartsWith("IconFile=", StringComparison.OrdinalIgnoreCase)) : null;
            if (line == null)
            {
                return GetShellFromValue(ShellType.Directory, false).Value;
            }
            string icon = line.Substring(line.IndexOf('=') + 1).Trim();
            int comma = icon.LastIndexOf(',');
            return comma > 0 && int.TryParse(icon.Substring(comma + 1), out int index)
                ? new DesktopIconInfo { IconPath = icon.Substring(0, comma).Trim(), IconIndex = index }
                : new DesktopIconInfo { IconPath = icon };
        }

        /// <summary>
        /// The icon the shell gives a folder that sets none of its own (the one the program's plain
        /// folder style starts from): as desktop.ini names it, or with the system folder expanded.
        /// </summary>
        public static DesktopIconInfo? GetShellFromValue(ShellType shellType, bool expand)
        {
            return new DesktopIconInfo { IconPath = expand ? Environment.ExpandEnvironmentVariables(FolderIcon) : FolderIcon, IconIndex = 3 };
        }
    }
}
