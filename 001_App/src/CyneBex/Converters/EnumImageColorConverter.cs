/*
 * Turns a message icon value into a color name string for WPF bindings. A static table maps each
 * listed icon's name to a color's text, and any other icon falls back to Blue.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace CyneBex.Converters
{
    public class EnumImageColorConverter : System.Windows.Data.IValueConverter
    {
        /// <summary>
        /// Keyed by enum member name, so every lookup goes through the value's ToString.
        /// </summary>
        private static Dictionary<string, string> EnumImageColors = null;

        static EnumImageColorConverter()
        {
            EnumImageColors = new Dictionary<string, string>();
            // Color.ToString gives the #AARRGGBB hex form, which WPF can parse back into a brush
            // or color.
            EnumImageColors.Add(MessageEnums.MessageIcon.Error.ToString(), System.Windows.Media.Colors.Crimson.ToString());
            EnumImageColors.Add(MessageEnums.MessageIcon.Warning.ToString(), System.Windows.Media.Colors.Goldenrod.ToString());
            EnumImageColors.Add(MessageEnums.MessageIcon.Question.ToString(), System.Windows.Media.Colors.MediumSlateBlue.ToString());
            // Question and Information share one color.
            EnumImageColors.Add(MessageEnums.MessageIcon.Information.ToString(), System.Windows.Media.Colors.MediumSlateBlue.ToString());
        }

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        { 
            return GetColorName(value);
        }

        public static string GetColorName(object imgEnum)
        {
            // A null or non-MessageIcon value throws at this cast instead of getting the Blue
            // fallback.
            return EnumImageSymbolColor(((MessageEnums.MessageIcon)imgEnum).ToString());
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Only one-way bindings can use this converter.
            throw new NotSupportedException();
        }

        private static string EnumImageSymbolColor(string imgEnum)
        {
            // Used for any MessageIcon name without an entry in the table.
            string color = System.Windows.Media.Colors.Blue.ToString();
            if (EnumImageColors.Keys.Contains(imgEnum))
            {
                color = EnumImageColors[imgEnum];
            }

            return color;
        }
    }
}
