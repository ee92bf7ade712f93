using System;

namespace lLSnjVM27f73n7R4pl8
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
