using System.Drawing;

namespace ColorStringHelpers
{
    /// <summary>
    /// Colours as "#RRGGBB" text and between System.Drawing and WPF.
    /// </summary>
    public static class ColorConverter2
    {
        public static string ToHtml(Color color) => ColorTranslator.ToHtml(Color.FromArgb(color.R, color.G, color.B));

        public static string ToHexString(Color color) => ToHtml(color);

        public static string ToHexString(System.Windows.Media.Color color) => ToHtml(ToDrawingColor(color));

        public static Color FromHex(string text) => ColorTranslator.FromHtml(text);

        public static Color ToDrawingColor(System.Windows.Media.Color color) => Color.FromArgb(color.A, color.R, color.G, color.B);
    }
}
