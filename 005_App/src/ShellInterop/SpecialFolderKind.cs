namespace ShellInterop
{
    /// <summary>
    /// CSIDL: a special folder whose file system path is asked for.
    /// </summary>
    public enum SpecialFolderKind
    {
        Desktop = 0,
    }
}
