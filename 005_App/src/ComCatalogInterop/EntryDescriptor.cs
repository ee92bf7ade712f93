namespace ComCatalogInterop
{
    /// <summary>
    /// CSIDL: the special folder number that matches a known folder.
    /// </summary>
    public enum EntryDescriptor
    {
        Desktop = 0,
    }
}
