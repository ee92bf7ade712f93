namespace CyneBex.Common
{
    /// <summary>
    /// Kind of a menu action: the built-in blank file or a document template.
    /// </summary>
    public enum ActionKind
    {
        None = 0,
        ShellOption = 1,
        Template = 2
    }
}
