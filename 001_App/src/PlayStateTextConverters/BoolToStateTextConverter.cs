/*
 * Picks one of four Geo members for a play/pause button. False maps to the Play pair and true to
 * the Pause pair, and a parameter of "true" in any case chooses the Mini variant.
 */
using CyneBex.Common;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace PlayStateTextConverters
{
    public class BoolToStateTextConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The unboxing cast throws if the binding delivers null or a non-bool value.
            bool isPlaying = (bool)value;

            if (!bool.TryParse(parameter as string, out bool isSmall))
            {
                isSmall = false;
            }

            if (isSmall)
            {
                if (!isPlaying)
                {
                    return Geo.PlayMini;
                }
                return Geo.PauseMini;

            }
            if (!isPlaying)
            {
                return Geo.Play;
            }
            return Geo.Pause;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
