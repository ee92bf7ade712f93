using System;
using System.Drawing;
using System.IO;

/// <summary>
/// Base bitmaps for coloured icons.
/// </summary>
public static class BitmapFactory
{
    /// <summary>
    /// The Windows folder icon, which colour styles are painted onto.
    /// </summary>
    public static Bitmap CreateDefault() => IconExtractor.ToBitmap(IconExtractor.ExtractIcon(Path.Combine(Environment.SystemDirectory, "shell32.dll"), 3));

    public static bool ParseShellLinkAsFolder { get; private set; }

    /// <summary>
    /// Set when the paths handed to the colour manager hold shortcuts, which then stand for their folders.
    /// </summary>
    public static void EnableParseShellLinkAsFolder(bool enable) => ParseShellLinkAsFolder = enable;

    public static Bitmap FromFile(string path) => BitmapLoader.Load(path);

    /// <summary>
    /// A bitmap built into the program; null for a name it does not hold.
    /// </summary>
    public static Bitmap FromResource(string name)
    {
        Stream stream = EmbeddedResources.GetStream(name);
        return stream == null ? null : new Bitmap(stream);
    }
}
