using System;

namespace ComAdviseInterop
{
    /// <summary>
    /// The callback through which a property sheet extension adds or replaces a page.
    /// </summary>
    internal delegate bool ComNotifyPayload(IntPtr page, IntPtr parameter);
}
