using CyneBex.Icons;

namespace CyneBex.Shell
{
    /// <summary>
    /// The Windows icons that folder and drive styles start from: the classic shell32 ones, and
    /// the newer imageres ones for the VIP effect.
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
            return new IconPathEntry(@"%SystemRoot%\System32\imageres.dll", 3);
        }

        public static IconPathEntry UpsideDownLiterally(string path)
        {
            return new IconPathEntry(@"%SystemRoot%\System32\imageres.dll", 27);
        }
    }
}
