namespace ColumnModel
{
    /// <summary>
    /// The picture a column header shows beside its name.
    /// </summary>
    public enum ItemIcon
    {
        None = 0,
    }
}
