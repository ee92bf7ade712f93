using System;
using System.Drawing;
using System.Runtime.InteropServices;

/// <summary>
/// Takes icons out of icon, program and library files.
/// </summary>
public static class IconExtractor
{
    [DllImport("shell32.dll", CharSet = CharSet.Unicode)]
    private static extern uint ExtractIconEx(string lpszFile, int nIconIndex, IntPtr[] phiconLarge, IntPtr[] phiconSmall, uint nIcons);

    [DllImport("user32.dll")]
    private static extern bool DestroyIcon(IntPtr hIcon);

    /// <summary>
    /// The large icon at index in the file (a negative index is a resource id); null when the
    /// file holds no such icon.
    /// </summary>
    public static IImageData ExtractIcon(string filePath, int index)
    {
        IntPtr[] large = new IntPtr[1];
        if (ExtractIconEx(filePath, index, large, null, 1) == 0 || large[0] == IntPtr.Zero)
        {
            return null;
        }
        Icon icon = (Icon)Icon.FromHandle(large[0]).Clone();
        DestroyIcon(large[0]);
        return new FileBitmapSource(icon, index.ToString());
    }

    public static Bitmap ToBitmap(IImageData image) => image?.getIcon()?.ToBitmap();

    public static Bitmap ToImage(IImageData image) => ToBitmap(image);

    /// <summary>
    /// The icon's image nearest to size x size; null when there is no icon.
    /// </summary>
    public static Icon ExtractIcon(IImageData image, int size)
    {
        Icon icon = image?.getIcon();
        return icon == null ? null : new Icon(icon, size, size);
    }

    public static Icon getIconFromBitmap(IImageData image) => image?.getIcon();

    public static Icon ToBitmapImage(this IImageData image) => image?.getIcon();

    public static System.Windows.Media.ImageSource GetImage(IImageData image) => BitmapSourceFactory.ToImageSource(image?.getIcon());

    /// <summary>
    /// How many icons the file holds.
    /// </summary>
    public static int GetIconCount(string filePath) => (int)ExtractIconEx(filePath, -1, null, null, 0);
}
