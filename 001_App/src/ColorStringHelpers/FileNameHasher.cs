using System.Drawing;
using System.Security.Cryptography;
using System.Text;
using LaunchModes;

namespace ColorStringHelpers
{
    /// <summary>
    /// Names a cached icon file after what it was made from, so the same source, colour and mode give
    /// the same file.
    /// </summary>
    public static class FileNameHasher
    {
        public static string BuildFileName(string sourcePath, Color color, LaunchMode mode, bool small)
        {
            using (MD5 md5 = MD5.Create())
            {
                byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(sourcePath + "|" + color.ToArgb() + "|" + mode + "|" + small));
                StringBuilder name = new StringBuilder();
                foreach (byte b in hash)
                {
                    name.Append(b.ToString("x2"));
                }
                return name.Append(".ico").ToString();
            }
        }

        public static string GetIconName(string sourcePath, Color color, LaunchMode mode, bool small) => BuildFileName(sourcePath, color, mode, small);
    }
}
