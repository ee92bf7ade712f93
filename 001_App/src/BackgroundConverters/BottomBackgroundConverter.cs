/*
 * Picks the bottom background value for a binding from the current theme. Convert starts from the
 * binding parameter and asks ThemeService.CurrentTheme.ICWVCCcccS() for a ThemeBrushInfo. A
 * non-empty BottomBackground replaces the parameter; failing that, an Opacity other than 1 selects
 * a fixed StringTable entry. Instance hands out one lazily created converter, which its setter can
 * replace.
 */
using System;
using System.Windows.Data;
using System.Windows;
using System.Runtime.CompilerServices;
using ThemeManagement;
using System.Windows.Controls;
using ResourceStrings;

namespace BackgroundConverters
{
    public class BottomBackgroundConverter : IValueConverter
    {
        /// <summary>
        /// Backing field for Instance; it stays null until the first get, and setting it to null
        /// makes the next get build a new converter.
        /// </summary>
        private static BottomBackgroundConverter _Convert = null;
        public static BottomBackgroundConverter Instance
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (_Convert == null)
                {
                    _Convert = new BottomBackgroundConverter();
                }
                return _Convert;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _Convert = value; }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public object Convert(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            // The parameter is the fallback: a theme with an empty BottomBackground and Opacity 1
            // returns the parameter unchanged.
            var outBackground = parameter;
            // The "as" cast gives null when the theme object is not a ThemeBrushInfo, and the
            // parameter is then returned.
            ThemeBrushInfo style = ThemeService.CurrentTheme.ICWVCCcccS() as ThemeBrushInfo;
            if (style != null)
            {
                if (!string.IsNullOrEmpty(style.BottomBackground))
                {
                    outBackground = style.BottomBackground;
                }
                else if (style.Opacity != 1)
                {
                    // Reached only when BottomBackground is null or empty, so a set
                    // BottomBackground always takes priority over the opacity check.
                    outBackground = StringTable.dlkG5CVw4QA(12104);
                }
            }
            return outBackground;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public object ConvertBack(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

}
