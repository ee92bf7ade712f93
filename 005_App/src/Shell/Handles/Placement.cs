using System.Runtime.InteropServices;

namespace Shell.Handles
{
    /// <summary>
    /// The request block of a list item text message: two lengths set before the message is sent.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct Placement
    {
        internal uint Length;
        internal uint ShowState;
    }
}
