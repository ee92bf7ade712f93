/*
 * Turns a value's string form into an image by loading a bitmap from that path and converting it
 * to a bitmap source. Null input, or a load that yields no bitmap, gives null.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows;
using System.Windows.Interop;

namespace ImageConverters
{
    public class PathToImageConverter : ValueConverters.SingletonConverter<PathToImageConverter>
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            object image = null;
            if (value == null)
            {
                return null;
            }
            Bitmap bitmap = ImageLoader.LoadBitmap(value.ToString(), true);
            if (bitmap != null)
            {
                image = BitmapSourceFactory.FromBitmap(bitmap);
            }
            return image;
        }
    }
}
