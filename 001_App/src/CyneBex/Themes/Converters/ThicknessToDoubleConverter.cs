/*
 * A WPF binding converter that yields a Thickness's Left value, through one shared instance built
 * on first use; converting back is not supported.
 */
using System;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Data;

namespace CyneBex.Themes.Converters
{
    public class ThicknessToDoubleConverter : IValueConverter
    {
        private static ThicknessToDoubleConverter instance;
        public static ThicknessToDoubleConverter Instance { [MethodImpl(MethodImplOptions.NoInlining)] get { return instance ?? (instance = new ThicknessToDoubleConverter()); } }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Object Convert(Object value, Type targetType, Object parameter, CultureInfo culture)
        {
            // The direct cast throws on any non-Thickness value, and the other three sides are
            // ignored, so Thickness(4,2,8,2) gives 4.
            return ((Thickness)value).Left;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Object ConvertBack(Object value, Type targetType, Object parameter, CultureInfo culture)
        {
            // UnsetValue tells the binding that no value was produced, so the source is left
            // unchanged.
            return DependencyProperty.UnsetValue;
        }
    }
}
