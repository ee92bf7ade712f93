/*
 * Picks one of four Geo members for a mute button. The bound bool chooses the muted or unmuted
 * member, and the converter parameter chooses the Mini variants.
 */
using CyneBex.Common;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace AlternateStateTextConverters
{
    public class BoolToAlternateTextConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            bool isMute = (bool)value;

            // bool.TryParse ignores case, so "True" or "true" selects the Mini pair, and null,
            // empty or any other text falls back to the full-size pair.
            if (!bool.TryParse(parameter as string, out bool isSmall))
            {
                isSmall = false;
            }

            if (isSmall)
            {
                if (!isMute)
                {
                    return Geo.VoiceMini;
                }
                return Geo.VoiceCloseMini;

            }
            if (!isMute)
            {
                return Geo.Voice;
            }
            return Geo.VoiceClose;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
