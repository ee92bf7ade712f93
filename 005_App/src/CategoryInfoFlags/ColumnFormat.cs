namespace CategoryInfoFlags
{
    /// <summary>
    /// CATEGORYINFO_FLAGS: how a group header is shown.
    /// </summary>
    internal enum ColumnFormat
    {
        TEXT_NORMAL = 0,
    }
}
