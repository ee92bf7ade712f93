using System.Runtime.InteropServices;

namespace Shell.Margins
{
    /// <summary>
    /// RECT: left, top, right and bottom edges.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct Margins2
    {
        internal int Left;
        internal int Top;
        internal int Right;
        internal int Bottom;
    }
}
