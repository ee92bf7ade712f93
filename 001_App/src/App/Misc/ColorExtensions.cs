using System.Drawing;

namespace App.Misc
{
    /// <summary>
    /// WPF colours to System.Drawing colours and "#RRGGBB" text, and back.
    /// </summary>
    public static class ColorExtensions
    {
        public static Color ToDrawColor(this System.Windows.Media.Color color) => Color.FromArgb(color.A, color.R, color.G, color.B);

        public static string ColorToHex(this System.Windows.Media.Color color) => ColorTranslator.ToHtml(Color.FromArgb(color.R, color.G, color.B));

        /// <summary>
        /// Null for empty text.
        /// </summary>
        public static System.Windows.Media.Color? ToMediaColor(this string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return null;
            }
            Color color = ColorTranslator.FromHtml(text);
            return System.Windows.Media.Color.FromArgb(color.A, color.R, color.G, color.B);
        }
    }
}
