using System;
using System.Collections.Generic;
using System.Linq;

namespace ShortcutOverlayKinds
{
    /// <summary>
    /// The overlay kinds a shortcut can apply, in the order a stored index picks them.
    /// </summary>
    public static class EnumServices
    {
        public class ColorTypeItem
        {
            public IconType2 ConversionColorType { get; set; }
        }

        public static List<ColorTypeItem> GetColorTypes() => Enum.GetValues(typeof(IconType2)).Cast<IconType2>().Select(type => new ColorTypeItem { ConversionColorType = type }).ToList();
    }
}
