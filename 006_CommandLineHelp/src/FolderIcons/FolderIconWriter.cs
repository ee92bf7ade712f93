using System;
using System.IO;
using System.Linq;
using System.Text;
using LoggingApp;

namespace FolderIcons
{
    /// <summary>
    /// A folder shows its own icon through the IconResource line of its desktop.ini (written as
    /// UTF-16, which Explorer reads for any path); Explorer reads that file only when the folder
    /// carries the read-only attribute.
    /// </summary>
    public class FolderIconWriter
    {
        private const string DesktopIni = "desktop.ini";
        private const string IconResource = "IconResource=";

        /// <summary>
        /// Makes the folder and an existing desktop.ini writable again.
        /// </summary>
        public static void PrepareFolder(string path)
        {
            var folder = new DirectoryInfo(path);
            folder.Attributes &= ~FileAttributes.ReadOnly;
            string ini = Path.Combine(path, DesktopIni);
            if (File.Exists(ini))
            {
                File.SetAttributes(ini, FileAttributes.Normal);
            }
        }

        /// <summary>
        /// Points desktop.ini at icon (a name inside the folder or a full path) and hides the file
        /// and an icon kept inside the folder. Other lines of desktop.ini stay.
        /// </summary>
        public static bool SetFolderIcon(string path, string icon, int index)
        {
            try
            {
                string ini = Path.Combine(path, DesktopIni);
                var lines = (File.Exists(ini) ? File.ReadAllLines(ini) : new string[0]).Where(line => !line.StartsWith(IconResource, StringComparison.OrdinalIgnoreCase)).ToList();
                int section = lines.FindIndex(line => line.Trim().Equals("[.ShellClassInfo]", StringComparison.OrdinalIgnoreCase));
                if (section < 0)
                {
                    lines.Insert(0, "[.ShellClassInfo]");
                    section = 0;
                }
                lines.Insert(section + 1, IconResource + icon + "," + index);
                File.WriteAllLines(ini, lines, Encoding.Unicode);
                File.SetAttributes(ini, FileAttributes.Hidden | FileAttributes.System);
                string iconFile = Path.Combine(path, icon);
                if (File.Exists(iconFile) && Path.GetDirectoryName(Path.GetFullPath(iconFile)) == Path.GetFullPath(path).TrimEnd(Path.DirectorySeparatorChar))
                {
                    File.SetAttributes(iconFile, FileAttributes.Hidden | FileAttributes.System);
                }
                new DirectoryInfo(path).Attributes |= FileAttributes.ReadOnly;
                return true;
            }
            catch (Exception e)
            {
                Logger.LogSafely(path + " " + e.Message);
                return false;
            }
        }

        /// <summary>
        /// Takes the icon line out of desktop.ini, deletes the icon file it named when that file
        /// lies in the folder itself (with the extension check, only an .ico), and deletes
        /// desktop.ini when nothing else is left in it. False when the folder had no desktop.ini.
        /// </summary>
        public static bool ResetFolder(string path, bool needCheckExtensions)
        {
            string ini = Path.Combine(path, DesktopIni);
            if (!File.Exists(ini))
            {
                return false;
            }
            PrepareFolder(path);
            var lines = File.ReadAllLines(ini).ToList();
            string resource = lines.FirstOrDefault(line => line.StartsWith(IconResource, StringComparison.OrdinalIgnoreCase));
            if (resource != null)
            {
                string icon = resource.Substring(IconResource.Length);
                icon = Environment.ExpandEnvironmentVariables(icon.Contains(",") ? icon.Remove(icon.LastIndexOf(',')) : icon);
                string iconFile = Path.GetFullPath(Path.Combine(path, icon));
                if (File.Exists(iconFile) && Path.GetDirectoryName(iconFile) == Path.GetFullPath(path).TrimEnd(Path.DirectorySeparatorChar) && (!needCheckExtensions || iconFile.EndsWith(".ico", StringComparison.OrdinalIgnoreCase)))
                {
                    File.SetAttributes(iconFile, FileAttributes.Normal);
                    File.Delete(iconFile);
                }
                lines.Remove(resource);
            }
            if (lines.All(line => line.Trim().Length == 0 || line.Trim().Equals("[.ShellClassInfo]", StringComparison.OrdinalIgnoreCase)))
            {
                File.Delete(ini);
            }
            else
            {
                File.WriteAllLines(ini, lines, Encoding.Unicode);
                File.SetAttributes(ini, FileAttributes.Hidden | FileAttributes.System);
            }
            return true;
        }

        public static bool ResetFolderIcon(string path) => ResetFolder(path, true);
    }
}
