/*
 * Supplies the same stock image for every binding and ignores the bound value, parameter and
 * culture. The system icon of type IconType2.Image is turned into a WPF image source by
 * BitmapSourceFactory. Instance lazily creates one shared converter and can be reassigned.
 */
using System;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;


public class DefaultImageConverter
    : IValueConverter
{
    public static DefaultImageConverter Instance
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get 
        {
            if (DefaultImageConverter.instance == null) 
            {
                DefaultImageConverter.instance = new DefaultImageConverter();
            }
            return DefaultImageConverter.instance;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set { DefaultImageConverter.instance = value; }
    }
    private static DefaultImageConverter instance;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public object Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
    {
        // Nothing from the binding feeds this call, so every bound element gets the same picture.
        return BitmapSourceFactory.Create(SystemIcons.GetIcon(IconType2.Image));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public object ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture)
    {
        // Conversion back is not supported and throws.
        throw new NotSupportedException();
    }
}
