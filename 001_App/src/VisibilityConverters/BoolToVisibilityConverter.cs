/*
 * Maps true to Visible and false to Collapsed, so a hidden element gives up its layout space. Null
 * or non-bool values throw at the cast.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace VisibilityConverters
{
    public class BoolToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return (bool)value ? Visibility.Visible : Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
