namespace RecordViews
{
    /// <summary>
    /// Which side is setting the check boxes of a record list: the header from its items, or the
    /// items from the header.
    /// </summary>
    public enum CheckState
    {
        None,
        UpdatingFromItems,
        ApplyingToItems
    }
}
