using System;
using System.Runtime.InteropServices;

namespace Interop.Identity
{
    /// <summary>
    /// Uses default sequential layout: a Guid followed by a uint.
    /// </summary>
    internal struct ClassIdentity2
    {
        internal Guid ClassId;
        internal uint Flags;
    }
}
