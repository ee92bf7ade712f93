using System.Collections.Generic;
using App.Overlays;
using OverlayIconItems;

/// <summary>
/// The overlay items of the overlay list, kept by Common's OverlayCache (toolbar.json).
/// </summary>
public static class FileSetting
{
    public static List<IconItem> ReadOverlayItem() => OverlayCache.GetOverlayItems();

    public static void SaveOverlayItem(IEnumerable<IconItem> items) => OverlayCache.Save(items);
}
