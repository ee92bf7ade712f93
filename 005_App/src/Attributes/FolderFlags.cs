namespace Attributes
{
    /// <summary>
    /// Whose namespace key a folder is registered under: the current user's or the machine's.
    /// </summary>
    public enum FolderFlags
    {
        CurrentUser = 0,
        LocalMachine = 1,
    }
}
