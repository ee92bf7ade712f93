using System.Drawing;
using System.IO;
using ResourceStrings;

/// <summary>
/// Makes and writes the icon files of menu entries.
/// </summary>
public static class IconFileWriter
{
    public static Bitmap CreateSolidBitmap(Color color, Size size)
    {
        Bitmap bitmap = new Bitmap(size.Width, size.Height);
        using (Graphics graphics = Graphics.FromImage(bitmap))
        {
            graphics.Clear(color);
        }
        return bitmap;
    }

    /// <summary>
    /// Writes the bytes to the file; null writes nothing.
    /// </summary>
    public static void Write(byte[] data, string path)
    {
        if (data == null)
        {
            return;
        }
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        File.WriteAllBytes(path, data);
    }

    /// <summary>
    /// Writes the icon; a null icon writes nothing.
    /// </summary>
    public static void SaveIcon(Icon icon, string path)
    {
        if (icon == null)
        {
            return;
        }
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        using (FileStream stream = new FileStream(path, FileMode.Create, FileAccess.Write))
        {
            icon.Save(stream);
        }
    }

    /// <summary>
    /// Writes the bitmap (at most 256 by 256) as a one-image icon file holding PNG data.
    /// </summary>
    public static void SaveBitmapAsIcon(Bitmap bitmap, string path)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        IconStorage.IconFileFormat.WritePngIcon(bitmap, path);
    }

    /// <summary>
    /// Writes the 24 by 24 icon of a colour ("#RRGGBB") to the icon folder, named after the colour.
    /// </summary>
    public static void WriteColorIcon(string colorText)
    {
        using (Bitmap bitmap = CreateSolidBitmap(ColorTranslator.FromHtml(colorText), new Size(24, 24)))
        using (Icon icon = Icon.FromHandle(bitmap.GetHicon()))
        {
            SaveIcon(icon, Path.Combine(AppPathProvider.GetIconFolder(), colorText.TrimStart('#') + StringTable.GetString(10822)));
        }
    }
}
