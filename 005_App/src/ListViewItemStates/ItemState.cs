using System;

namespace ListViewItemStates
{
    /// <summary>
    /// LVIS_*: the state bits of a list view item.
    /// </summary>
    [Flags]
    public enum ItemState : uint
    {
        None = 0x0,
        Focused = 0x1,
        Selected = 0x2,
    }
}
