namespace PositionSizeData
{
    /// <summary>
    /// Position plus size, not two corners.
    /// </summary>
    public struct PositionSize
    {
        public int X;
        public int Y;
        public int Width;
        public int Height;
    }
}
