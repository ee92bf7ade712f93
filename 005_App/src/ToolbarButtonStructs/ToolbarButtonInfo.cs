using System;
using System.Runtime.InteropServices;

namespace ToolbarButtonStructs
{
    /// <summary>
    /// TBBUTTON: one button a view adds to the browser's toolbar.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct ToolbarButtonInfo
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
