/// <summary>
/// Reads the icon at an icon location; null when the file holds no such icon.
/// </summary>
public static class IconLoader
{
    public static IImageData Load(IconLocation location) => IconExtractor.ExtractIcon(location.FilePath, location.Index);
}
