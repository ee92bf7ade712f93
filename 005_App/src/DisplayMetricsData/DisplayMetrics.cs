namespace DisplayMetricsData
{
    /// <summary>
    /// Edges plus separate horizontal and vertical DPI.
    /// </summary>
    internal struct DisplayMetrics
    {
        internal int Left;
        internal int Top;
        internal int Right;
        internal int Bottom;
        internal int DpiX;
        internal int DpiY;
    }
}
