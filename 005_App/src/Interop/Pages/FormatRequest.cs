namespace Interop.Pages
{
    /// <summary>
    /// ASSOCKEY: which registry key of an association to open.
    /// </summary>
    internal enum FormatRequest
    {
        ShellExecClass = 1,
    }
}
