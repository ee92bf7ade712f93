using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace CyneBex.Common
{
    public static class NameHasher
    {
        /// <summary>
        /// A file-name-safe hex digest of the text.
        /// </summary>
        public static string ComputeHash(string text)
        {
            using (var md5 = MD5.Create())
            {
                return string.Concat(md5.ComputeHash(Encoding.UTF8.GetBytes(text ?? string.Empty)).Select(b => b.ToString("x2")));
            }
        }
    }
}
