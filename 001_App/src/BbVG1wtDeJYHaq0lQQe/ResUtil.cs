using System.Collections.Generic;
using App.Overlays;
using gMUsJ8FBpH6Xu0KDiQi;

namespace BbVG1wtDeJYHaq0lQQe
{
    /// <summary>
    /// The overlay toolbar items, as Common's OverlayCache keeps them (toolbar.json).
    /// </summary>
    public static class ResUtil
    {
        public static List<IconItem> GetRectCommandBarItems() => OverlayCache.GetOverlayItems();
    }
}
