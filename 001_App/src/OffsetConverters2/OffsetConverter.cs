/*
 * Subtracts a settable Offset, 6 by default, from a double, keeping the original value when the
 * difference would not be positive. A shared instance is reachable through Instance, and
 * ConvertBack returns null.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace OffsetConverters2
{
    public class OffsetConverter : IValueConverter
    {
        private static OffsetConverter instance;
        public static OffsetConverter Instance
        {
            get
            {
                OffsetConverter current;
                OffsetConverter result;
                current = instance;
                // The first read creates the shared converter, and later reads reuse it.
                result = current ?? new OffsetConverter();
                instance = result;
                return result;
            }
        }
        public double Offset { get; set; }
        public OffsetConverter()
        {
            Offset = 6;
        }
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is double)
            {
                double reduced = (double)value - Offset;
                // For example, 20 gives 14, but 4 stays 4 because 4 - 6 is not above zero, and
                // exactly 6 also stays 6.
                return reduced > 0 ? reduced : (double)value;
            }
            // Non-double input returns the Offset itself.
            return Offset;
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
