namespace ShellInterop
{
    /// <summary>
    /// CSIDL: a special folder of the shell namespace.
    /// </summary>
    public enum SpecialFolderId
    {
        Desktop = 0,
    }
}
