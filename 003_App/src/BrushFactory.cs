using System.Globalization;
using System.Windows;
using System.Windows.Media;

/// <summary>
/// Pictures for overlay items that come without one: the first character of the name, drawn on 24
/// by 24 pixels.
/// </summary>
public static class BrushFactory
{
    public static ImageSource CreateIcon(string name)
    {
        FormattedText text = new FormattedText(name.Substring(0, 1), CultureInfo.CurrentUICulture, FlowDirection.LeftToRight, new Typeface(SystemFonts.MenuFontFamily.Source), 13, Brushes.Black, 1.0);
        DrawingGroup drawing = new DrawingGroup();
        drawing.Children.Add(new GeometryDrawing(Brushes.Transparent, null, new RectangleGeometry(new Rect(0, 0, 24, 24))));
        drawing.Children.Add(new GeometryDrawing(Brushes.Black, null, text.BuildGeometry(new Point((24 - text.Width) / 2, (24 - text.Height) / 2))));
        return new DrawingImage(drawing);
    }
}
