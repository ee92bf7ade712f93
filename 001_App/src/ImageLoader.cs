using System;
using System.Drawing;
using System.Runtime.InteropServices;

/// <summary>
/// The icon Explorer shows for a file, folder or drive.
/// </summary>
public static class ImageLoader
{
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    private struct SHFILEINFO
    {
        public IntPtr hIcon;
        public int iIcon;
        public uint dwAttributes;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
        public string szDisplayName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
        public string szTypeName;
    }

    private const uint SHGFI_ICON = 0x100;
    private const uint SHGFI_LARGEICON = 0x0;
    private const uint SHGFI_SMALLICON = 0x1;

    [DllImport("shell32.dll", CharSet = CharSet.Unicode)]
    private static extern IntPtr SHGetFileInfo(string pszPath, uint dwFileAttributes, ref SHFILEINFO psfi, uint cbFileInfo, uint uFlags);

    [DllImport("user32.dll")]
    private static extern bool DestroyIcon(IntPtr hIcon);

    /// <summary>
    /// The large (32 by 32) or small (16 by 16) shell icon of the path; null when the shell has none.
    /// </summary>
    public static Icon LoadIcon(string path, bool large)
    {
        SHFILEINFO info = new SHFILEINFO();
        SHGetFileInfo(path, 0, ref info, (uint)Marshal.SizeOf(info), SHGFI_ICON | (large ? SHGFI_LARGEICON : SHGFI_SMALLICON));
        if (info.hIcon == IntPtr.Zero)
        {
            return null;
        }
        Icon icon = (Icon)Icon.FromHandle(info.hIcon).Clone();
        DestroyIcon(info.hIcon);
        return icon;
    }

    public static Bitmap LoadBitmap(string path, bool large)
    {
        using (Icon icon = LoadIcon(path, large))
        {
            return icon?.ToBitmap();
        }
    }

    public static Bitmap LoadIconBitmap(string path, bool large) => LoadBitmap(path, large);

    /// <summary>
    /// The picture in the file, or null when the file holds none that can be read.
    /// </summary>
    public static Bitmap GetValidImage(string path)
    {
        try
        {
            return BitmapLoader.Load(path);
        }
        catch (Exception)
        {
            return null;
        }
    }

    /// <summary>
    /// Whether any of the paths is a shortcut (.lnk).
    /// </summary>
    public static bool HasShellLinks(System.Collections.Generic.IEnumerable<string> paths)
    {
        foreach (string path in paths)
        {
            if (string.Equals(System.IO.Path.GetExtension(path), ".lnk", StringComparison.OrdinalIgnoreCase))
                return true;
        }
        return false;
    }
}
