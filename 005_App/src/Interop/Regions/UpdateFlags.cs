namespace Interop.Regions
{
    /// <summary>
    /// BP_BUFFERFORMAT of BeginBufferedPaint.
    /// </summary>
    internal enum UpdateFlags
    {
        CompatibleBitmap = 0,
        Dib = 1,
        TopDownDib = 2,
        TopDownMonoDib = 3
    }
}
