using System;

namespace ListViewItemMasks
{
    /// <summary>
    /// LVIF_*: which members of a list view item are set or asked for.
    /// </summary>
    [Flags]
    public enum RectangleBounds : uint
    {
        Text = 0x1,
        Image = 0x2,
        Param = 0x4,
        State = 0x8,
    }
}
