namespace BoundsRectData
{
    /// <summary>
    /// Four edges plus Padding; field order sets the native layout.
    /// </summary>
    internal struct BoundsRect
    {
        internal int Left;
        internal int Top;
        internal int Right;
        internal int Bottom;
        internal int Padding;
    }
}
