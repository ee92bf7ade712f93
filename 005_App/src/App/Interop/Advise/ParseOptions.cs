using System;

namespace App.Interop.Advise
{
    /// <summary>
    /// The FILE_ATTRIBUTE_* bits of the path an overlay identifier is asked about.
    /// </summary>
    [Flags]
    public enum ParseOptions : uint
    {
        None = 0,
    }
}
