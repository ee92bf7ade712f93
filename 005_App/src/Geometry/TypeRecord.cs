using System;
using System.Runtime.InteropServices;

namespace Geometry
{
    /// <summary>
    /// Uses default sequential layout, so the Guid comes first and then the uint.
    /// </summary>
    public struct TypeRecord
    {
        public Guid Key;
        public uint Version;
    }
}
