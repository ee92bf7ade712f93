namespace Options
{
    /// <summary>
    /// None is uint.MaxValue, so every bit is set; it is not zero.
    /// </summary>
    public enum WindowFlags : uint
    {
        None = 4294967295u,
    }
}
