using System;

namespace Interop.Pages
{
    /// <summary>
    /// The ASSOCF_* flags of an association query.
    /// </summary>
    [Flags]
    internal enum TransferFlags
    {
        None = 0,
    }
}
