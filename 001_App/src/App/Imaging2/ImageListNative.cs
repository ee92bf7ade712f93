using System;
using System.Runtime.InteropServices;

namespace App.Imaging2
{
    /// <summary>
    /// comctl32 image list functions.
    /// </summary>
    internal static class ImageListNative
    {
        [DllImport("comctl32.dll")]
        public static extern bool ImageList_GetIconSize(IntPtr himl, out int cx, out int cy);

        [DllImport("comctl32.dll")]
        public static extern int ImageList_GetImageCount(IntPtr himl);

        [DllImport("comctl32.dll")]
        public static extern IntPtr ImageList_GetIcon(IntPtr himl, int i, uint flags);
    }
}
