/*
 * Turns a folder path into a WPF ImageSource for display. The bound value's ToString() is taken as
 * the path. Only an existing directory is passed to ImageLoader.LoadIconBitmap, and the resulting
 * bitmap is turned into an ImageSource by BitmapSourceFactory. Every other case gives null.
 * Instance hands out one lazily created converter.
 */
using System;
using System.Windows.Data;
using System.IO;
using System.Runtime.CompilerServices;

namespace FolderImageConverters
{
    public class FolderPathToImageConverter : IValueConverter
    {
        private static FolderPathToImageConverter _Convert = null;
        public static FolderPathToImageConverter Instance
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (_Convert == null)
                {
                    _Convert = new FolderPathToImageConverter();
                }
                return _Convert;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _Convert = value; }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null) return null;
            System.Windows.Media.ImageSource source = null;
            // Any object is accepted; its ToString() text is treated as the path.
            string path = value.ToString();
            // Directory.Exists is false for file paths, invalid or empty paths, and inaccessible
            // locations, so all of these return null without loading anything.
            if (Directory.Exists(path))
            {
                System.Drawing.Bitmap bitmap = ImageLoader.LoadIconBitmap(path, true);
                // A null bitmap from the loader also leaves the result null.
                if (bitmap != null)
                {
                    source = BitmapSourceFactory.BitmapToImageSource(bitmap);
                }
            }
            return source;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public object ConvertBack(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

}
