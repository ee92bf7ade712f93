using System;

namespace CyneBex.Common
{
    public class CommonHelper
    {
        /// <summary>
        /// True for the extension of an icon file, whose own picture is the one to tint.
        /// </summary>
        public static bool CheckIconFile(string extension)
        {
            return string.Equals(extension, MimeUtils.EXT_ICO, StringComparison.OrdinalIgnoreCase);
        }
    }
}
