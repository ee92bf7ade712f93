using System;

namespace App.Interop.Advise
{
    /// <summary>
    /// ISIOI_*: which parts of the overlay's icon location were filled in.
    /// </summary>
    [Flags]
    public enum EnumOutput
    {
        IconFile = 1,
        IconIndex = 2,
    }
}
