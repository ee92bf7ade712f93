/*
 * Collapses an element when a window's ResizeMode is NoResize and shows it for every other mode. A
 * lazily created shared instance is available through Instance, and converting back throws
 * NotSupportedException.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace WindowConverters
{
    class ResizeModeToVisibilityConverter : IValueConverter
    {
        private static ResizeModeToVisibilityConverter instance;
        public static ResizeModeToVisibilityConverter Instance
        {
            get
            {
                return instance ?? (instance = new ResizeModeToVisibilityConverter());
            }
        }
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The value is unboxed directly, so null or a value that is not a ResizeMode throws
            // instead of returning a Visibility.
            if ((ResizeMode)value == ResizeMode.NoResize)
            {
                return Visibility.Collapsed;
            }
            else
            {
                return Visibility.Visible;
            }
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
