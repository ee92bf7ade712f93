using System.Drawing;
using System.Globalization;
using System.IO;

/// <summary>
/// Reads images and icon locations given as paths.
/// </summary>
public static class BitmapLoader
{
    /// <summary>
    /// "C:\x.dll,3" gives the file and index 3; a path without a numeric index after the last
    /// comma gives null.
    /// </summary>
    public static IconLocation? ParseIconLocation(string path)
    {
        if (string.IsNullOrEmpty(path))
        {
            return null;
        }
        int comma = path.LastIndexOf(',');
        if (comma <= 0 || !int.TryParse(path.Substring(comma + 1).Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out int index))
        {
            return null;
        }
        return new IconLocation { FilePath = path.Substring(0, comma).Trim().Trim('"'), Index = index };
    }

    public static IconLocation? IsShellType(string path) => ParseIconLocation(path);

    public static IconLocation? getImageInfo(string path) => ParseIconLocation(path);

    public static Bitmap Load(string path)
    {
        if (string.IsNullOrEmpty(path) || !File.Exists(path))
        {
            return null;
        }
        using (Image image = Image.FromFile(path))
        {
            return new Bitmap(image);
        }
    }
}
