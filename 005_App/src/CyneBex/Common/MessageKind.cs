namespace CyneBex.Common
{
    /// <summary>
    /// What a request to the main program asks it to do.
    /// </summary>
    public enum MessageKind
    {
        Empty = 0,
        Customize = 1,
        refresh = 2,
        Apply = 3
    }
}
