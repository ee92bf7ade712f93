using System;

namespace CyneBex.Common
{
    /// <summary>
    /// The kinds of selection a template type is offered for.
    /// </summary>
    [Flags]
    public enum ItemKindFlags
    {
        None = 0,
        File = 1,
        Folder = 2,
        Drive = 4,
        Background = 8,
        All = File | Folder | Drive | Background
    }
}
