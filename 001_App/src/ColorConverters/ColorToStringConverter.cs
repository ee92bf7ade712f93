/*
 * Turns a bound System.Drawing.Color into a readable name through the static NearestColorFinder
 * that every instance shares, and turns anything else into an empty string.
 */
using System;
using System.Windows.Data;
using System.Drawing;
using ColorNames;
using System.Runtime.CompilerServices;

namespace ColorConverters
{
    /// <summary>
    /// 颜色值 转换为名称
    /// </summary>
    public class ColorToStringConverter : IValueConverter
    {
        /// <summary>
        /// 颜色转 可读名称
        /// </summary>
        public static NearestColorFinder ColorFormatter = new NearestColorFinder();

        [MethodImpl(MethodImplOptions.NoInlining)]
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The cast yields null both for a null value and for any value that is not a
            // System.Drawing.Color, such as a WPF media color, so all of these become
            // string.Empty.
            Color? color = value as Color?;
            if (color != null)
            {
                // ColorFormatter is static and publicly assignable, so replacing it changes the
                // names produced by every instance.
                return ColorFormatter.GetColorName(color.Value);
            }
            return string.Empty;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

    }
}
