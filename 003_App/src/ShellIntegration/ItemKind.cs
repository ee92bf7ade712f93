namespace ShellIntegration
{
    public enum ItemKind
    {
        Error = 1,
        Unregistered = 2,
    }
}
