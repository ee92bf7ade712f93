using System;

namespace Native.Handles
{
    /// <summary>
    /// Wraps a single pointer-sized value so it marshals exactly like a bare native handle.
    /// </summary>
    internal struct NativeHandle
    {
        /// <summary>
        /// Zero is not rejected here; callers must check it before use.
        /// </summary>
        internal nint Value;
    }
}
