/*
 * Shortens a value's string form to its first eight characters, while shorter text and null pass
 * through unchanged.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace TruncateTextConverters
{
    public class TruncateTextConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return null;
            }
            var text = value.ToString();
            // For example, "MediaPlayer" (11 characters) becomes "MediaPla".
            return text.Length > 8 ? text.Substring(0, 8) : text;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
