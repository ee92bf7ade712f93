/*
 * A multi-value converter that subtracts the second bound value and then 5 from the first,
 * returning a double. Instance hands out one lazily created converter, which its setter can
 * replace.
 */
using System;
using System.Windows.Data;
using System.Windows;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Controls;
using System.Runtime.CompilerServices;

namespace OffsetConverters
{
    ///<summary>
    ///计算两值之差再减去5
    ///</summary>
    public class OffsetDifferenceConverter : IMultiValueConverter
    {
        #region  Implementation of IMultiValueConverter
        /// <summary>
        /// Backing field for Instance; it stays null until the first get or after null is assigned.
        /// </summary>
        private static OffsetDifferenceConverter _Convert = null;
        public static OffsetDifferenceConverter Instance
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (_Convert == null)
                {
                    _Convert = new OffsetDifferenceConverter();
                }
                return _Convert;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _Convert = value; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public object Convert(object[] value, Type targetType,
            object parameter, System.Globalization.CultureInfo culture)
        {
            // Example: values 200 and 50 give 200 − 50 − 5 = 145. A null element converts to 0, so
            // null and 50 give −55. Strings are parsed with the current thread culture, not the
            // culture argument. Fewer than two values throws IndexOutOfRangeException, extra
            // values are ignored, and a non-convertible value such as
            // DependencyProperty.UnsetValue throws.
            return System.Convert.ToDouble(value[0]) - System.Convert.ToDouble(value[1]) - 5;
        }
        #endregion

        #region  Implementation of IMultiValueConverter

        [MethodImpl(MethodImplOptions.NoInlining)]
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
        #endregion

    }

}
