namespace M1NULlGflxK5ofNCqWN
{
    /// <summary>
    /// CATEGORYINFO_FLAGS: how a group header is shown.
    /// </summary>
    internal enum ColumnFormat
    {
        TEXT_NORMAL = 0,
    }
}
