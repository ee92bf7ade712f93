namespace ComCatalogInterop
{
    /// <summary>
    /// FFFP_MODE: whether a path must match a known folder exactly or may lie below it.
    /// </summary>
    public enum EntryOptions
    {
        ExactMatch = 0,
        NearestParentMatch = 1,
    }
}
