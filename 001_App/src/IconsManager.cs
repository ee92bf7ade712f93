/// <summary>
/// Icons of the overlay list, read from the file the icon edit window picked or wrote.
/// </summary>
public static class IconsManager
{
    /// <summary>
    /// The first icon of the file; null when the file holds none.
    /// </summary>
    public static IImageData GetIcon(string path, IconType2 type) => IconExtractor.ExtractIcon(path, 0);
}
