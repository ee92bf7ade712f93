namespace Clipboard2
{
    /// <summary>
    /// The values are fixed explicitly, so persisted or compared integers stay stable if members
    /// are reordered.
    /// </summary>
    public enum ClipboardAction : int
    {
        Cut = 0,
        Copy = 1,
        Paste = 2,
    }
}
