/*
 * Generic base for value converters that share one lazily created instance per TConverter type,
 * since each closed generic type has its own static field. Subclasses supply Convert, ConvertBack
 * returns null unless overridden, and the Singleton setter can replace the cached instance.
 */
using System;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

public abstract class SingletonConverter<TConverter>
: IValueConverter
where TConverter : new()
{
    public abstract object Convert(object value, Type targetType, object parameter, CultureInfo culture);

    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual object? ConvertBack(object? value, Type targetType, object parameter, CultureInfo culture) { return null; }

    public static TConverter Singleton
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            if (SingletonConverter<TConverter>.singleton == null) 
            {
                // The new() constraint is what allows this parameterless construction.
                SingletonConverter<TConverter>.singleton = new TConverter();
            }
            return SingletonConverter<TConverter>.singleton;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set { SingletonConverter<TConverter>.singleton = value; }
    }
    private static TConverter singleton;
}
