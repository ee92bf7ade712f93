namespace ViewHostKinds
{
    /// <summary>
    /// What shows a folder view: an Explorer window, or a common file dialog.
    /// </summary>
    public enum ElementKind
    {
        Explorer = 0,
        CommonDialog = 1,
    }
}
