/*
 * Returns true only for a MediaPlayerViewModel whose Position lies strictly between zero and its
 * Duration.
 */
using MediaPlayback;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace PlaybackStateConverters
{
    public class PlaybackActiveConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var data = value as MediaPlayerViewModel;
            if (data is null)
            {
                return false;
            }

            // After a stop Position is zero, and at the end it is clamped to Duration, so both
            // ends give false.
            if (data.Position <= TimeSpan.Zero || data.Position >= data.Duration)
            {
                return false;
            }

            return true;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
