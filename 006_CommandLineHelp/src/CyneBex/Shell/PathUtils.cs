using System.IO;
using CyneBex.Icons;
using IconResolver;

namespace CyneBex.Shell
{
    /// <summary>
    /// The icons that folder and drive styles start from: the classic shell32 ones, and for the VIP
    /// effect the item's own icon.
    /// </summary>
    public class PathUtils
    {
        public static IconPathEntry FromPath()
        {
            return new IconPathEntry(@"%SystemRoot%\System32\shell32.dll", 3);
        }

        public static IconPathEntry FromLiterally(char driveLetter)
        {
            return new IconPathEntry(@"%SystemRoot%\System32\shell32.dll", 8);
        }

        public static IconPathEntry UpsideDownPath(string path)
        {
            DesktopIconInfo icon = ShellHelper.GetSetSystemDesktopIconInfo(path);
            return new IconPathEntry(Path.Combine(path, icon.IconPath), icon.IconIndex);
        }

        public static IconPathEntry UpsideDownLiterally(string path)
        {
            return FromLiterally(path[0]);
        }
    }
}
