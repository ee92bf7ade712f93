/*
 * Holds static string color properties. The static constructor uses reflection to give each public
 * property that has a setter its own name as its starting value.
 */
namespace AppTheme
{
    public static class ThemeColors
    {
        static ThemeColors()
        {
            foreach (var property in typeof(ThemeColors).GetProperties())
            {
                if (property.GetSetMethod() != null)
                {
                    // For example, AccentColor starts as "AccentColor" until something assigns a
                    // real color string.
                    property.GetSetMethod().Invoke(null, new [] { property.Name });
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
