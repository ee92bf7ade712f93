/*
 * Converts a Color into a new SolidColorBrush for one-way bindings. A null value passes through
 * unchanged, and converting back throws NotSupportedException.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

namespace BrushConverters
{
    public class ColorToBrushConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value != null)
            {
                // A non-null value that is not a boxed Color throws InvalidCastException from this
                // unboxing cast.
                return new SolidColorBrush((Color)value);
            }
            return value;
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
