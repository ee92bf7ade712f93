/*
 * Maps a DriveItem to a Visibility, showing removable, fixed and network drives and collapsing the
 * other drive types. It derives from SingletonConverter, so bindings can share one instance
 * through Singleton.
 */
using System;
using System.Globalization;
using System.IO;
using System.Windows;
using System.Windows.Controls;

namespace DriveConverters
{
    public class DriveToVisibilityConverter : ValueConverters.SingletonConverter<DriveToVisibilityConverter>
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null input gives null rather than a Visibility.
            if (value == null)
            {
                return null;
            }
            Visibility visibility = Visibility.Collapsed;
            // A value that is not a DriveItem makes this switch on null, so no case matches and
            // the result stays Collapsed.
            switch ((value as DriveItem)?.GetDriveType())
            {
                case DriveType.Unknown:
                case DriveType.NoRootDirectory:
                case DriveType.CDRom:
                case DriveType.Ram:
                    break;
                case DriveType.Removable:
                case DriveType.Fixed:
                case DriveType.Network:
                    visibility = Visibility.Visible;
                    break;
            }
            return visibility;
        }
    }
}
