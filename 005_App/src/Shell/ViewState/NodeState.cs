namespace Shell.ViewState
{
    /// <summary>
    /// Whether an action node stands for a file or a folder.
    /// </summary>
    public enum NodeState
    {
        File = 0,
        Directory = 1,
    }
}
