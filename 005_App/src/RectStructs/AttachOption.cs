using System.Runtime.InteropServices;

namespace RectStructs
{
    /// <summary>
    /// RECT: left, top, right and bottom edges.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct AttachOption
    {
        public int Left;
        public int Top;
        public int Right;
        public int Bottom;

        public AttachOption(int left, int top, int right, int bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }
    }
}
