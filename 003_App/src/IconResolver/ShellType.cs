namespace IconResolver
{
    /// <summary>
    /// The kind of shell item whose icon is asked.
    /// </summary>
    public enum ShellType
    {
        Directory
    }
}
