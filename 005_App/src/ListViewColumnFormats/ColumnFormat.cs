namespace ListViewColumnFormats
{
    /// <summary>
    /// LVCFMT_*: how a list view column aligns its text.
    /// </summary>
    public enum ColumnFormat
    {
        Left = 0,
        Right = 1,
        Center = 2,
    }
}
