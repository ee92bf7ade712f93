using System.Drawing;
using System.Globalization;
using System.IO;
using LaunchModes;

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

    /// <summary>
    /// Whether a VIP effect can be offered for the folder: the one rule,
    /// IconResolver.IconLoader.VipEffect.
    /// </summary>
    public static bool VipEffect(string path, LaunchMode mode)
    {
        return mode == LaunchMode.Folder && IconResolver.IconLoader.VipEffect(path);
    }
}
