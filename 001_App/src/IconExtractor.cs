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

    private sealed class ExtractedIcon : IImageData
    {
        private readonly Icon icon;

        private readonly string name;

        public ExtractedIcon(Icon icon, string name)
        {
            this.icon = icon;
            this.name = name;
        }

        public Icon getIcon() => icon;

        public string getName() => name;
    }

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
        return new ExtractedIcon(icon, index.ToString());
    }

    public static Bitmap ToBitmap(IImageData image) => image?.getIcon()?.ToBitmap();

    public static Icon getIconFromBitmap(IImageData image) => image?.getIcon();

    public static Icon ToBitmapImage(this IImageData image) => image?.getIcon();

    public static System.Windows.Media.ImageSource GetImage(IImageData image) => BitmapSourceFactory.ToImageSource(image?.getIcon());

    /// <summary>
    /// How many icons the file holds.
    /// </summary>
    public static int GetIconCount(string filePath) => (int)ExtractIconEx(filePath, -1, null, null, 0);
}
