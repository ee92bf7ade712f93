/*
 * Turns an icon description into a GDI+ Bitmap, either by loading it from a file or by painting a
 * solid color. LoadFromIconSource picks one of these, and LoadFileBitmap chooses a loader by file
 * extension. CreateColorBitmap parses HTML color text into a fixed-size fill. A null source or an
 * empty path yields null instead of a bitmap.
 */
using System;
using System.Drawing;
using System.IO;
using System.Runtime.CompilerServices;

namespace ImageLoading
{
    public static class IconImageLoader
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static System.Drawing.Bitmap LoadFromIconSource(IconSource source)
        {
            System.Drawing.Bitmap result = null;

            if ((object)source == null)
            {
                return result;
            }

            // The path is checked first, so a source with both a path and a color gets a file
            // icon. If that file load returns null, the color is not tried.
            if (!string.IsNullOrEmpty(source.GetIconPath()))
            {
                // 文件图标
                result = LoadFileBitmap(source.GetIconPath());
            }
            else if (!string.IsNullOrEmpty(source.GetIconColor()))
            {
                // 颜色图标
                result = CreateColorBitmap(source.GetIconColor());
            }

            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static System.Drawing.Bitmap LoadFileBitmap(string path)
        {
            System.Drawing.Bitmap bitmap = null;
            if (string.IsNullOrEmpty(path))
            {
                return bitmap;
            }

            // ToLower lets ".EXE" or ".Jpg" match. A path with no extension gives an empty string
            // and falls through to icon-location parsing.
            string ext = System.IO.Path.GetExtension(path).ToLower();

            if (ext == ".exe")
            {
                return BitmapSourceFactory.LoadExecutableIcon(path, true);
            }
            if (ext == ".jpg" || ext == ".jpeg")
            {
                return Image.FromFile(path) as System.Drawing.Bitmap;
            }

            // Any other extension is parsed as an icon location (a file path plus an icon index).
            // If the parse fails or no icon is extracted, the method returns null.
            IconLocation? location = BitmapLoader.ParseIconLocation(path);
            if (location.HasValue)
            {
                IImageData image = IconExtractor.ExtractIcon(location.Value.FilePath, location.Value.IconIndex);
                if ((object)image == null)
                {
                    return bitmap;
                }
                return IconExtractor.ToBitmap(image);
            }

            return bitmap;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static System.Drawing.Bitmap CreateColorBitmap(string colorText)
        {
            System.Drawing.Color color1 = ColorTranslator.FromHtml(colorText);
            // The color text "transparent" is treated as meaning no icon, so no bitmap is created.
            if (color1 == Color.Transparent)
            {
                return null;
            }
            return IconFileWriter.CreateSolidBitmap(color1, new Size(24, 24));
        }
    }
}
