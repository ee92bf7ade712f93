using System;

namespace Interop.Rendering2
{
    /// <summary>
    /// The IEIFLAG_* bits of a thumbnail request.
    /// </summary>
    [Flags]
    public enum RenderQuality
    {
        None = 0,
    }
}
