using System;
using System.Drawing;
using System.Runtime.InteropServices;
using CyneBex.Common;
using ImageFilters;

namespace CyneBex.Icons
{
    public class ImageUtils
    {
        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        private static extern uint PrivateExtractIcons(string lpszFile, int nIconIndex, int cxIcon, int cyIcon, IntPtr[] phicon, int[] piconid, uint nIcons, uint flags);

        [DllImport("user32.dll")]
        private static extern bool DestroyIcon(IntPtr hIcon);

        /// <summary>
        /// The icon at index in an .ico, .exe or .dll file at 256 pixels, or null when it cannot
        /// be read.
        /// </summary>
        public static IconImage GetImageFromFile(string file, int index)
        {
            if (string.IsNullOrEmpty(file))
            {
                return null;
            }
            file = Environment.ExpandEnvironmentVariables(file);
            if (file.EndsWith(MimeUtils.EXT_ICO, StringComparison.OrdinalIgnoreCase))
            {
                return IconFileReader.GetImageFromFile(file);
            }
            IntPtr[] handles = new IntPtr[1];
            if (PrivateExtractIcons(file, index, 256, 256, handles, new int[1], 1, 0) == 0 || handles[0] == IntPtr.Zero)
            {
                return null;
            }
            using (Icon icon = Icon.FromHandle(handles[0]))
            {
                IconImage image = new IconImage(icon.ToBitmap());
                DestroyIcon(handles[0]);
                return image;
            }
        }

        public static IconImage ColorFrmIcon(IconImage iconImage, Color color)
        {
            return new IconImage(BitmapColorizer.Tint(iconImage.GetBitmap(), color));
        }
    }
}
