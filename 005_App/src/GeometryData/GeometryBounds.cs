namespace GeometryData
{
    /// <summary>
    /// Uses width and height rather than right and bottom edges.
    /// </summary>
    internal struct GeometryBounds
    {
        internal int Left;
        internal int Top;
        internal int Width;
        internal int Height;
        internal int Padding;
    }
}
