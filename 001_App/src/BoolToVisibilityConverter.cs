/*
 * Maps a bool binding value to a WPF Visibility and back, with the Direction flag deciding which
 * bool counts as shown. Instance lazily creates one shared converter, while XAML or code can still
 * construct separate copies and set Direction on each.
 */
using System;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

public class BoolToVisibilityConverter
    : IValueConverter
{
    public static BoolToVisibilityConverter Instance
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get { return BoolToVisibilityConverter.instance ?? (BoolToVisibilityConverter.instance = new BoolToVisibilityConverter()); }
    }

    private static BoolToVisibilityConverter instance;

    public bool Direction
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get { return direction; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set { direction = value; }
    }

    private bool direction;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public BoolToVisibilityConverter()
    {
        // Starting at true gives the plain mapping, where true becomes Visible and false becomes
        // Collapsed.
        Direction = true;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public object Convert(object? value, Type targetType, object parameter, CultureInfo culture)
    {
        if (value is bool)
        {
            // Both the value and Direction must be true, so with Direction false every bool yields
            // Collapsed, as do null and non-bool values.
            return (bool)value && Direction ? Visibility.Visible : Visibility.Collapsed;
        }
        return Visibility.Collapsed;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public object ConvertBack(object? value, Type targetType, object parameter, CultureInfo culture)
    {
        if (value is Visibility)
        {
            // Collapsed and Hidden both read back as !Direction and Visible as Direction; for
            // example, with Direction true, Hidden gives false.
            switch ((Visibility)value)
            {
                case Visibility.Collapsed:
                return !Direction;
                case Visibility.Hidden:
                return !Direction;
                case Visibility.Visible:
                return Direction;
            }
        }
        return false;
    }
}
