namespace ColumnModel
{
    /// <summary>
    /// The sort direction of a list column.
    /// </summary>
    public enum SortDirection
    {
        Ascending = 0,
    }
}
