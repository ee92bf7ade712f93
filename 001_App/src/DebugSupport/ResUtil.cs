using System.Collections.Generic;
using App.Overlays;
using OverlayIconItems;

namespace DebugSupport
{
    /// <summary>
    /// The overlay toolbar items, as Common's OverlayCache keeps them (toolbar.json).
    /// </summary>
    public static class ResUtil
    {
        public static List<IconItem> GetRectCommandBarItems() => OverlayCache.GetOverlayItems();
    }
}
