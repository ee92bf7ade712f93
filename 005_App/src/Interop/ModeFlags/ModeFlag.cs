using System;

namespace Interop.ModeFlags
{
    /// <summary>
    /// The CMF_* flags of a context-menu request.
    /// </summary>
    [Flags]
    public enum ModeFlag : uint
    {
        Normal = 0,
    }
}
