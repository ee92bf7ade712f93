/// <summary>
/// Overlay and colour kinds of an icon; the number is what ContextMenuRegistrar sends to Colors.exe as the overlay.
/// </summary>
public enum IconType2
{
    None,
    Hex,
    Image,
    Uninstall,
    TempDirectory,
    AppDirectory
}
