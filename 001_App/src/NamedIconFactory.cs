using System.Drawing;
using System.Drawing.Text;

/// <summary>
/// Icons of the built-in menu entries, drawn from their names (the first character on a 24 by 24
/// bitmap).
/// </summary>
public static class NamedIconFactory
{
    public static Bitmap CreateBitmap(string name)
    {
        Bitmap bitmap = new Bitmap(24, 24);
        using (Graphics graphics = Graphics.FromImage(bitmap))
        using (Font font = new Font(SystemFonts.MenuFont.FontFamily, 13f, GraphicsUnit.Pixel))
        using (StringFormat format = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
        {
            graphics.TextRenderingHint = TextRenderingHint.AntiAliasGridFit;
            graphics.DrawString(name.Substring(0, 1), font, Brushes.Black, new RectangleF(0, 0, 24, 24), format);
        }
        return bitmap;
    }
}
