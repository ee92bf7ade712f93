using System;

namespace LinkPairData
{
    /// <summary>
    /// Two raw pointers; the struct does not own or free them.
    /// </summary>
    internal struct LinkPair
    {
        internal IntPtr Head;
        internal IntPtr Tail;
    }
}
