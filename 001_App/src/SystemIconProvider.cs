using System.Drawing;
using System.IO;
using ResourceStrings;

/// <summary>
/// The icon saved for a menu entry under its id in the icon folder (see SystemMenuItem.ToData).
/// </summary>
public static class SystemIconProvider
{
    public static Image GetSystemIcon(int id)
    {
        string path = Path.Combine(AppPathProvider.GetIconFolder(), id.ToString() + StringTable.GetString(10822));
        if (!File.Exists(path))
        {
            return null;
        }
        using (Icon icon = new Icon(path))
        {
            return icon.ToBitmap();
        }
    }
}
