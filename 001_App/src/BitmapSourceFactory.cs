using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Media;
using System.Windows.Media.Imaging;

/// <summary>
/// Turns System.Drawing bitmaps and icons into WPF image sources.
/// </summary>
public static class BitmapSourceFactory
{
    public static ImageSource ToImageSource(Bitmap bitmap)
    {
        if (bitmap == null)
        {
            return null;
        }
        using (MemoryStream stream = new MemoryStream())
        {
            bitmap.Save(stream, ImageFormat.Png);
            stream.Position = 0;
            BitmapImage image = new BitmapImage();
            image.BeginInit();
            image.CacheOption = BitmapCacheOption.OnLoad;
            image.StreamSource = stream;
            image.EndInit();
            image.Freeze();
            return image;
        }
    }

    public static ImageSource Create(Bitmap bitmap) => ToImageSource(bitmap);

    public static ImageSource BitmapToImageSource(Bitmap bitmap) => ToImageSource(bitmap);

    public static ImageSource FromBitmap(Bitmap bitmap) => ToImageSource(bitmap);

    public static ImageSource BitmapToSource(Bitmap bitmap) => ToImageSource(bitmap);

    public static ImageSource getBitmapToImageSource(Icon icon) => ToImageSource(icon);

    public static ImageSource ToImageSource(Icon icon) => icon == null ? null : FromIcon(icon);

    public static ImageSource Create(Icon icon) => icon == null ? null : FromIcon(icon);

    public static ImageSource FromIcon(Icon icon) => ToImageSource(icon.ToBitmap());

    public static ImageSource Create(Stream stream)
    {
        if (stream == null)
        {
            return null;
        }
        using (stream)
        {
            return BitmapFrame.Create(stream, BitmapCreateOptions.None, BitmapCacheOption.OnLoad);
        }
    }

    /// <summary>
    /// Renders SVG text; null text gives no image.
    /// </summary>
    public static ImageSource LoadSVG(string svg)
    {
        if (svg == null)
        {
            return null;
        }
        using (Bitmap bitmap = Svg.SvgDocument.FromSvg<Svg.SvgDocument>(svg).Draw())
        {
            return ToImageSource(bitmap);
        }
    }

    /// <summary>
    /// The icon a program file shows in Explorer.
    /// </summary>
    public static Bitmap LoadExecutableIcon(string path, bool large)
    {
        if (!File.Exists(path))
        {
            return null;
        }
        using (Icon icon = Icon.ExtractAssociatedIcon(path))
        {
            if (icon == null)
            {
                return null;
            }
            return large ? icon.ToBitmap() : new Bitmap(icon.ToBitmap(), 16, 16);
        }
    }

    /// <summary>
    /// The middle square of the bitmap at the given size, e.g. the middle 80x80 of a 120x80 picture.
    /// </summary>
    public static Bitmap SquareIcon(Bitmap bitmap, Size size)
    {
        Bitmap icon = new Bitmap(size.Width, size.Height);
        using (Graphics graphics = Graphics.FromImage(icon))
        {
            graphics.DrawImage(bitmap, (size.Width - bitmap.Width) / 2, (size.Height - bitmap.Height) / 2, bitmap.Width, bitmap.Height);
        }
        return icon;
    }
}
