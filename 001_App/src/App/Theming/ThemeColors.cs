/*
 * Holds theme color keys as static string properties; the static constructor uses reflection to
 * set every property that has a public setter to its own name, so AccentColor holds "AccentColor".
 */
using System.Windows;
using System.Windows.Controls;
using System.Reflection;

namespace App.Theming
{
    public static class ThemeColors
    {
        static ThemeColors()
        {
            foreach (var property in typeof(ThemeColors).GetProperties())
            {
                // GetSetMethod() returns null for properties without a public setter, so those
                // properties are skipped.
                if (property.GetSetMethod() != null)
                {
                    property.GetSetMethod().Invoke(null, new object[] { property.Name });
                }
            }
        }

        public static string AccentColor { get; set; }
        public static string AccentColor1 { get; set; }
        public static string BlackColor { get; set; }
        public static string WhiteColor { get; set; }
        public static string TransparentColor { get; set; }
        public static string Gray { get; set; }
    }
}
