/*
 * Hides its target whatever the input: Convert returns Visibility.Collapsed for any value, null
 * included, and conversion back is refused. The first read of Instance creates one shared
 * converter, and the setter lets callers replace it.
 */
using System;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

public class CollapsedVisibilityConverter
    : IValueConverter
{
    public static CollapsedVisibilityConverter Instance
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get 
        {
            if (CollapsedVisibilityConverter.instance == null) 
            {
                CollapsedVisibilityConverter.instance = new CollapsedVisibilityConverter();
            }
            return CollapsedVisibilityConverter.instance;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set { CollapsedVisibilityConverter.instance = value; }
    }
    private static CollapsedVisibilityConverter instance;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public object Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
    {
        var visibility = Visibility.Collapsed;
        return visibility;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public object ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture)
    {
        // Conversion is one-way only, so a TwoWay binding through this converter throws here when
        // the target pushes a value back.
        throw new NotSupportedException();
    }
}
