namespace CategorySortFlags
{
    /// <summary>
    /// CATSORT_FLAGS: how two groups are to be ordered.
    /// </summary>
    internal enum ShellItemRequest
    {
        Default = 0,
    }
}
