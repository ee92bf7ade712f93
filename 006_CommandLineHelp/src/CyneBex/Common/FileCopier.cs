using System.Drawing;
using System.IO;
using StyleTargetKinds;

namespace CyneBex.Common
{
    /// <summary>
    /// Names of generated icon files: one per item, colour, kind and VIP flag.
    /// </summary>
    public class FileCopier
    {
        public static string GetIconNameEx(Color color, ItemType kind)
        {
            return color.Name + SystemConst.TEXT_DIVIDE + kind + MimeUtils.EXT_ICO;
        }

        public static string GeIcoNameExByColor(string path, Color color, ItemType kind, bool vipEffect)
        {
            return path.ToLowerInvariant().GetHashCode().ToString("x8") + SystemConst.TEXT_DIVIDE + color.ToArgb().ToString("x8") + SystemConst.TEXT_DIVIDE + kind + (vipEffect ? SystemConst.TEXT_DIVIDE + "vip" : "") + MimeUtils.EXT_ICO;
        }

        public static void EnsureNotReadOnly(string path)
        {
            File.SetAttributes(path, File.GetAttributes(path) & ~FileAttributes.ReadOnly);
        }
    }
}
