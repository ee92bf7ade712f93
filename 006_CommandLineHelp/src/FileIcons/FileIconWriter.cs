using System;
using System.IO;
using System.Linq;
using ShellNotifications;

namespace FileIcons
{
    /// <summary>
    /// Shortcuts carry their own icon: an .lnk its icon location, a .url its IconFile line. Other
    /// files show the icon of their store entry.
    /// </summary>
    public class FileIconWriter
    {
        public static bool CanSetIcon(string path)
        {
            string extension = Path.GetExtension(path).ToLowerInvariant();
            return extension == ".lnk" || extension == ".url";
        }

        public static void SetIcon(string path, string iconPath)
        {
            WriteIcon(path, iconPath);
            ShellNotifier.RefreshItem(path);
        }

        public static void ResetIcon(string path)
        {
            WriteIcon(path, null);
            ShellNotifier.RefreshItem(path);
        }

        private static void WriteIcon(string path, string iconPath)
        {
            if (Path.GetExtension(path).Equals(".url", StringComparison.OrdinalIgnoreCase))
            {
                var lines = File.ReadAllLines(path).Where(line => !line.StartsWith("IconFile=") && !line.StartsWith("IconIndex=")).ToList();
                if (iconPath != null)
                {
                    int section = lines.FindIndex(line => line.Trim() == "[InternetShortcut]");
                    lines.InsertRange(section + 1, new[] { "IconFile=" + iconPath, "IconIndex=0" });
                }
                File.WriteAllLines(path, lines);
                return;
            }
            dynamic shell = Activator.CreateInstance(Type.GetTypeFromProgID("WScript.Shell"));
            dynamic link = shell.CreateShortcut(path);
            link.IconLocation = iconPath == null ? link.TargetPath + ",0" : iconPath + ",0";
            link.Save();
        }
    }
}
