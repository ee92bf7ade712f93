/*
 * Base for value converters that expose one lazily created shared instance per concrete converter
 * type. Subclasses supply Convert, and ConvertBack returns null unless overridden.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace ValueConverters
{
    public abstract class SingletonConverter<TConverter> : IValueConverter where TConverter : new()
    {
        /// <summary>
        /// A static field in a generic class is separate for each TConverter, so converters do not
        /// share instances.
        /// </summary>
        static TConverter singleton;
        public virtual object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) { return null; }
        public abstract object Convert(object value, Type targetType, object parameter, CultureInfo culture);
        public static TConverter Singleton
        {
            get
            {
                if (singleton == null)
                {
                    singleton = new TConverter();
                }
                return singleton;
            }
            set
            {
                // Assigning null makes the next read create a fresh instance.
                singleton = value;
            }
        }
    }
}
