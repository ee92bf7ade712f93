using App.Enums.Sources;

namespace ThemeManagement
{
    /// <summary>
    /// A window theme: a colour or an image background; the one that is set gives its Source.
    /// </summary>
    public class ThemeItem
    {
        public ColorThemeInfo ColorTheme { get; set; }

        public ThemeLayer ImageTheme { get; set; }

        public FillSource Source => ColorTheme != null ? FillSource.Color : ImageTheme != null ? FillSource.Image : FillSource.None;

        public ThemeBrushInfo ICWVCCcccS() => (ThemeBrushInfo)ColorTheme ?? ImageTheme;
    }

    public class ThemeBrushInfo
    {
        public double Opacity { get; set; }

        public string BottomBackground { get; set; }

        public string Thumbnail { get; set; }
    }

    public class ColorThemeInfo : ThemeBrushInfo
    {
        public string Name { get; set; }

        public string Color { get; set; }
    }

    public class ThemeLayer : ThemeBrushInfo
    {
        public string Image { get; set; }
    }
}
