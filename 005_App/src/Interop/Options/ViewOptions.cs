using System;

namespace Interop.Options
{
    /// <summary>
    /// LOAD_LIBRARY_* flags of LoadLibraryEx.
    /// </summary>
    [Flags]
    public enum ViewOptions : uint
    {
        None = 0,
        DontResolveReferences = 1,
        AsDataFile = 2,
        AsImageResource = 0x20
    }
}
