using System;

namespace Interop.Attributes
{
    /// <summary>
    /// SVSI_*: how a view selects an item.
    /// </summary>
    [Flags]
    public enum AttributeFlag : uint
    {
        None = 0,
    }
}
