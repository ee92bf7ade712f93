namespace Interop.Pages
{
    /// <summary>
    /// ASSOCSTR: which string of an association to read.
    /// </summary>
    internal enum ClipboardFormat
    {
        Command = 1,
    }
}
