using System;
using System.Runtime.InteropServices;

namespace QTowMInb8Gk27AvhXpX
{
    /// <summary>
    /// TBBUTTON: one button a view adds to the browser's toolbar.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct NtbMWFnhELUxfdCrtiX
    {
        internal int Bitmap;
        internal int Command;
        internal byte State;
        internal byte Style;
        internal IntPtr Reserved;
        internal IntPtr Data;
        internal IntPtr Text;
    }
}
